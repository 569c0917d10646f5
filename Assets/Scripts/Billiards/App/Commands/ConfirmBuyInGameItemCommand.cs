/*
 * Handles a request to buy a shop item with in-game currency. It looks up the item by the injected
 * ItemId and compares the player's balance in the item's currency with the price. It then either
 * dispatches the matching not-enough-currency warning or shows a yes/no confirmation. Confirming
 * dispatches PerformInGamePurchaseSignal with the item and purchase place, and both buttons call
 * Release. Execute calls Retain so the command stays alive while the modal waits for an answer.
 */
using Assets.Scripts.Billiards.App.Analytics.Helper;
using Assets.Scripts.Billiards.App.ModalWindowsManager;
using Assets.Scripts.Billiards.App.ModalWindowsManager.Elements;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Billiards.Modules.Shop.Models;
using Assets.Scripts.Common.Helpers;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Commands
{
    public class ConfirmBuyInGameItemCommand : Command
    {
        [Inject]
        public string ItemId {get; set;}

        [Inject]
        public PurchasePlaces PurchasePlace {get; set;}

        [Inject]
        public ModalWindowConstructor ModalWindowConstructor {get; set;}

        [Inject]
        public ShopModel ShopModel {get; set;}

        [Inject]
        public PlayerGamestateModel PlayerGamestateModel {get; set;}

        [Inject]
        public NoGamechipsWarningSignal NoGamechipsWarningSignal {get; set;}

        [Inject]
        public NoGoldWarningSignal NoGoldWarningSignal {get; set;}

        [Inject]
        public PerformInGamePurchaseSignal PerformInGamePurchaseSignal {get; set;}

        /// <summary>
        /// The item is stored at Execute so that the Yes callback, which runs later, buys this same
        /// item.
        /// </summary>
        private ShopItemBaseVO shopItem;

        public override void Execute()
        {
            shopItem = ShopModel.GetShopItemByPurchaseId(ItemId);

            var inventory = PlayerGamestateModel.PlayerInventoryModel;
            // Any currency other than GAMECHIPS is compared against the gold balance.
            var currency = shopItem.Currency == CurrencyType.GAMECHIPS ? inventory.InGameCurrency.Gamechips : inventory.InGameCurrency.Gold;
            
            // The comparison is strictly less than, so a balance equal to the price (for example
            // 100 against a price of 100) is enough to buy.
            if (currency < shopItem.Price)
            {
                if (shopItem.Currency == CurrencyType.GOLD)
                {
                    NoGoldWarningSignal.Dispatch();
                }
                else 
                {
                    NoGamechipsWarningSignal.Dispatch();
                }
            }
            else 
            {
                ShowBuyConfirmation();
            }

            Retain();
        }

        void ShowBuyConfirmation()
        {
            // No calls Release directly, so the command ends without buying anything.
            var buttonClose = ButtonFactory.GetButtonWithText(ModalButtonOption.RED, "IDS_NO", Release);
            var buttonBuy = ButtonFactory.GetButtonWithText(ModalButtonOption.GREEN, "IDS_YES", BuyItemAction);
            var title = new TitleTextDialogWindowElement("IDS_QUESTION_BUY_ITEM");
            var buttonContainer = new AnswerButtonsDialogWindowElement(new [] { buttonClose, buttonBuy });

            ModalWindowConstructor.CreateModalWindow(Window.MODAL, title, null, buttonContainer, null);
        }

        void BuyItemAction()
        {
            PerformInGamePurchaseSignal.Dispatch(shopItem, PurchasePlace);
            Release();
        }
    }
}
