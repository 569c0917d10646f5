/*
 * Builds a hidden special-offer window for an add_item offer and passes it, with the offer,
 * through ShowSpecialOfferWindowSignal. CreateWindow loads the SpecialOfferWindow prefab and runs
 * the bind and inject helpers over the instance. It then hides the back button and gives the
 * controller an empty click action, so a click only claims the promotion and closes the window.
 */
using UnityEngine;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Data;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Controllers;
using Assets.Scripts.Billiards.Modules.SpecialOffer;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Commands
{
    public class PrepareAddItemSpecialOfferCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public SpecialOfferData Offer { get; set; }

        [Inject]
        public Texture2D Background { get; set; }

        [Inject]
        public strange.extensions.injector.api.IInjector Injector { get; set; }

        [Inject]
        public ShowSpecialOfferWindowSignal ShowSpecialOfferWindowSignal { get; set; }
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
                Debug.LogError("Error PrepareAddItemSpecialOfferCommand");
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
            controller.PrepareSpecialOffer(Background, () => { }, Offer, "add_item");

            // The window is handed on inactive; ShowSpecialOfferController activates it once its
            // show condition passes.
            window.SetActive(false);

            return window;
        }
    }
}
