/*
 * Bridges Unity IAP and the game's shop, and InitPaymentsInfo must run first. While no controller
 * has been received, it registers every item with a Google Play id and an Apple id built from the
 * bundle identifier and the mapped iOS name, then starts Unity IAP with this object as listener.
 * Once a controller exists, a call only refreshes prices and re-initialises the verifier.
 * OnInitialized stores the controller and extensions, copies localized prices into gold and
 * gamechip shop items and initialises the verifier. ProcessPurchase hands each purchase to the
 * injected verifier and reports it to analytics.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using UnityEngine.Purchasing;
using UnityEngine;
using Assets.Scripts.ActionPool.Analytics;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using System.Linq;

namespace Assets.Scripts.Billiards.App.Payments
{
    public class NativeShopService : IStoreListener, INativeShopService
    {
        private IStoreController controller;
        private IExtensionProvider extensions;
        /// <summary>
        /// Kept from InitPaymentsInfo so Buy can find an item's game id by sku.
        /// </summary>
        IEnumerable<NativeShopItemData> nativeShopItems;

        [Inject]
        public ShopModel ShopModel { get; set; }

        [Inject]
        public IPaymentVerifier PaymentVerifier { get; set; }

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        public NativeShopService()
        {

        }

        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            this.controller = controller;
            this.extensions = extensions;
            Debug.Log("StoreListener: Initialized");

            UpdatePrices();

            PaymentVerifier.Initialize(controller, extensions);
        }

        /// <summary>
        /// Every gold and gamechip shop item's ShopSku must be among the registered products,
        /// because the product's metadata is read without a null check.
        /// </summary>
        private void UpdatePrices()
        {
            foreach (var item in ShopModel.goldShopItemsModel.ShopItems)
            {
                var product = controller.products.WithID(item.ShopSku);

                item.DisplayPrice = product.metadata.localizedPriceString;
                // The decimal localized price becomes a double; currency and display string come
                // from the same product metadata.
                item.NativeShopPrice = (double)product.metadata.localizedPrice;
                item.NativeShopCurrency = product.metadata.isoCurrencyCode;
                Debug.Log("==== SKU: " + item.ShopSku + " | PRICE: " + item.NativeShopPrice + " | CURRENCY: " + item.NativeShopCurrency);
            }

            foreach (var item in ShopModel.gamechipsShopItemsModel.ShopItems)
            {
                var product = controller.products.WithID(item.ShopSku);

                item.DisplayPrice = product.metadata.localizedPriceString;
                item.NativeShopPrice = (double)product.metadata.localizedPrice;
                item.NativeShopCurrency = product.metadata.isoCurrencyCode;
                Debug.Log("==== SKU: " + item.ShopSku + " | PRICE: " + item.NativeShopPrice + " | CURRENCY: " + item.NativeShopCurrency);
            }
        }

        public void OnInitializeFailed(InitializationFailureReason error) 
        {
            Debug.Log("StoreListener: Initialize Failed " + error);
        }

        public void OnPurchaseFailed(Product i, PurchaseFailureReason p)
        { 
            Debug.Log("StoreListener: Purchase Failed: " + p); 
        }

        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
        {
            Debug.Log("StoreListener: Process Purchase");
            bool verified = PaymentVerifier.Verify(controller, e.purchasedProduct);
            
            // The shown verifiers return false, so this stays Pending, and Unity IAP holds the
            // transaction until ConfirmPendingPurchase is called.
            PurchaseProcessingResult result = PurchaseProcessingResult.Pending;
            if (verified == true)
            {
                result = PurchaseProcessingResult.Complete;
            }
            
            // Sent immediately, with the verified flag as Verify returned it, before any
            // asynchronous check finishes.
            SendBuyCurrencyAnalyticsEvent(e.purchasedProduct, verified);

            return result;
        }

        private void SendBuyCurrencyAnalyticsEvent(Product product, bool verified)
        {
            string itemId = product.definition.storeSpecificId;
            // The decimal price is narrowed to float for the analytics call.
            float price = (float)product.metadata.localizedPrice;
            string currencyCode = product.metadata.isoCurrencyCode;

            AnalyticsEvents.SendShopBuyCurrencyByRealMoneyItemEvent(itemId, price, currencyCode, verified);
        }

        public void InitPaymentsInfo(IEnumerable<NativeShopItemData> items)
        {
            // A null controller means Unity IAP has not yet reported successful initialisation.
            if (controller == null)
            {
                nativeShopItems = items;
                StandardPurchasingModule module = StandardPurchasingModule.Instance();
                
                var builder = ConfigurationBuilder.Instance(module);
                
                foreach(var item in items)
                {
                    // Example: bundle identifier "a.b" and base "coins_item_1" give the Apple id
                    // "a.b.COINS_PACK_1"; an unmapped base is used unchanged.
                    builder.AddProduct(
                        item.sku,
                        item.consumable ? ProductType.Consumable : ProductType.NonConsumable,
                        new IDs
                        {
                            { item.sku, GooglePlay.Name },
                            { string.Format("{0}.{1}", item.bundleIdentifier, SkuIosMapping.GetMapping(item.itemSkuBase)), AppleAppStore.Name}
                        });
                }

                // Initialisation is asynchronous, and the result arrives through OnInitialized or
                // OnInitializeFailed.
                UnityPurchasing.Initialize(this, builder);
            }
            else
            {
                UpdatePrices();
                PaymentVerifier.Initialize(controller, extensions);
            }

            
        }

        public void Buy(string sku)
        {
            if (this.controller != null )
            {
                // The sku must be among the items passed to InitPaymentsInfo, or the default
                // struct's null itemId is dereferenced below.
                var shopItem = nativeShopItems.FirstOrDefault(x => x.sku == sku);

                JSON metaData = new JSON();
                metaData.AddField("uid", PlayerGamestateModel.PlayerSocialModel.ID.ToString());
                metaData.AddField("googleID", PlayerGamestateModel.PlayerSocialModel.UID);
                metaData.AddField("itemID", shopItem.itemId.ToString());
                
                // The JSON with player ids and the item id is passed as the purchase payload.
                controller.InitiatePurchase(sku, metaData.Print(false) );
            }
            else
            {
                Debug.Log("StoreListener: Is Not Initialized");
            }
        }
    }
}
