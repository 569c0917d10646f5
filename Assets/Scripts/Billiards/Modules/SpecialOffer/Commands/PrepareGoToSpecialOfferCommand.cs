/*
 * Builds a hidden special-offer window whose click leads to the shop, and dispatches it with the
 * offer through ShowSpecialOfferWindowSignal. The back button is hidden. The click action maps
 * Offer.Data to a ShopType with GetShopType, stores it in ShopStateModel, then fires
 * ShowShopSignal.
 */
using UnityEngine;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Data;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Controllers;
using Assets.Scripts.Billiards.Modules.SpecialOffer;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.Modules.Shop;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Commands
{
    public class PrepareGoToSpecialOfferCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public SpecialOfferData Offer { get; set; }

        [Inject]
        public Texture2D Background { get; set; }

        [Inject]
        public strange.extensions.injector.api.IInjector Injector { get; set; }

        [Inject]
        public ShowSpecialOfferWindowSignal ShowSpecialOfferWindowSignal { get; set; }

        [Inject]
        public ShopStateModel ShopStateModel { get; set; }

        [Inject]
        public ShowShopSignal ShowShopSignal { get; set; }
        public override void Execute()
        {
            try
            {
                var window = CreateWindow();
                ShowSpecialOfferWindowSignal.Dispatch(window, Offer);
            }
            catch
            {
                // Any failure while building the window is logged with a fixed message, and
                // nothing is dispatched.
                Debug.LogError("Error PrepareGoToSpecialOfferCommand");
            }
        }

        private GameObject CreateWindow()
        {
            var prefab = Resources.Load<GameObject>("Prefabs/SpecialOffer/SpecialOfferWindow");
            var window = GameObject.Instantiate(prefab);

            GameObjectHelper.BindInstances(window);
            GameObjectHelper.InjectAndSpawnSubPrefabs(window, Injector);

            var controller = window.GetComponent<SpecialOfferWindowController>();
            controller.DisableBackButton();
            // The shop state is set before ShowShopSignal is dispatched. The whole action runs
            // after the window controller has claimed the promotion and closed the window.
            controller.PrepareSpecialOffer(Background, () => {
                ShopStateModel.SetShopState(GetShopType(Offer.Data));
                ShowShopSignal.Dispatch();
            }, Offer, "shop_open");

            window.SetActive(false);

            return window;
        }

        /// <summary>
        /// Maps the payload kind to a shop type by exact, case-sensitive match; for example, TRICKS
        /// gives POWER_UP and SCRATCH_CARDS gives SCRATCHES. Any other value, including null or a
        /// lower-case name, falls through to GAMECHIPS, the same result as COINS.
        /// </summary>
        private ShopType GetShopType(string kind)
        {
            switch(kind)
            {
                case "COINS":
                    return ShopType.GAMECHIPS;
                case "CUE_ITEMS":
                    return ShopType.CUE;
                case "GIFT_POINTS":
                    return ShopType.GOLD;
                case "SCRATCH_CARDS":
                    return ShopType.SCRATCHES;
                case "TRICKS":
                    return ShopType.POWER_UP;
            }

            return ShopType.GAMECHIPS;
        }
    }
}
