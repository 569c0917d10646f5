/*
 * Builds a hidden special-offer window for a buy_item offer and dispatches it, with the offer,
 * through ShowSpecialOfferWindowSignal. Unlike the add-item and message variants, it leaves the
 * back button enabled. Its click action calls the native shop's Buy with Offer.Data, which
 * ParseSpecialOfferCommand fills from the payload item or url.
 */
using UnityEngine;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Data;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Controllers;
using Assets.Scripts.Billiards.Modules.SpecialOffer;
using Assets.Scripts.Billiards.Modules.Shop.Models;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Commands
{
    public class PrepareBuyItemSpecialOfferCommand : strange.extensions.command.impl.Command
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
        public INativeShopService shopModel { get; set; }

        public override void Execute()
        {
            try
            {
                var window = CreateWindow();
                ShowSpecialOfferWindowSignal.Dispatch(window, Offer);
            }
            catch
            {
                // Any exception, such as from a prefab or controller that cannot be found, is
                // logged with a fixed message and stops the dispatch.
                Debug.LogError("Error PrepareBuyItemSpecialOfferCommand");
            }
        }

        private GameObject CreateWindow()
        {
            var prefab = Resources.Load<GameObject>("Prefabs/SpecialOffer/SpecialOfferWindow");
            var window = GameObject.Instantiate(prefab);

            GameObjectHelper.BindInstances(window);
            GameObjectHelper.InjectAndSpawnSubPrefabs(window, Injector);

            // This action runs only after SpecialOfferWindowController.OnClick has claimed the
            // promotion and dispatched the close signal.
            window.GetComponent<SpecialOfferWindowController>().PrepareSpecialOffer(Background,() => {
                shopModel.Buy(Offer.Data);
            }, Offer, "buy_item");

            window.SetActive(false);

            return window;
        }
    }
}
