/*
 * Builds a hidden special-offer window for a display_message offer and dispatches it, with the
 * offer, through ShowSpecialOfferWindowSignal. The back button is hidden and the click action is
 * empty, so a click only claims the promotion through the window controller and closes the window.
 */
using UnityEngine;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Data;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Controllers;
using Assets.Scripts.Billiards.Modules.SpecialOffer;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Commands
{
    public class PrepareDisplayMessageSpecialOfferCommand : strange.extensions.command.impl.Command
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
                Debug.LogError("Error PrepareDisplayMessageSpecialOfferCommand");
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
            controller.PrepareSpecialOffer(Background, () => { }, Offer, "display_message");
            
            // Kept inactive here; ShowSpecialOfferController activates it later, once its show
            // condition allows.
            window.SetActive(false);

            return window;
        }
    }
}
