/*
 * Builds a hidden special-offer window whose click opens Offer.Data as a URL, and dispatches it
 * with the offer through ShowSpecialOfferWindowSignal. The back button is left enabled, as in the
 * buy-item variant.
 */
using UnityEngine;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Data;
using Assets.Scripts.Common.Helpers;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Controllers;
using Assets.Scripts.Billiards.Modules.SpecialOffer;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Commands
{
    public class PrepareOpenUrlSpecialOfferCommand : strange.extensions.command.impl.Command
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
                Debug.LogError("Error PrepareOpenUrlSpecialOfferCommand");
            }
        }

        private GameObject CreateWindow()
        {
            var prefab = Resources.Load<GameObject>("Prefabs/SpecialOffer/SpecialOfferWindow");
            var window = GameObject.Instantiate(prefab);

            GameObjectHelper.BindInstances(window);
            GameObjectHelper.InjectAndSpawnSubPrefabs(window, Injector);

            var controller = window.GetComponent<SpecialOfferWindowController>();
            // Offer.Data holds the payload url, or the payload item when no url was sent. It is
            // opened only after the promotion has been claimed and the window closed.
            controller.PrepareSpecialOffer(Background, () => {
                Application.OpenURL(Offer.Data);
            }, Offer, "open_url");

            window.SetActive(false);

            return window;
        }
    }
}
