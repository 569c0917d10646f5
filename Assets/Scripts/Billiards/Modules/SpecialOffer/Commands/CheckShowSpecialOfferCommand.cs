/*
 * Decides whether to show a special offer for the app's current FSM state and, if there is one,
 * starts the matching preparation. The offer's promotion ID is recorded as shown at once. A
 * SHOW_ADS offer is dispatched straight away without a banner. Every other offer first downloads
 * its banner description, reads an image URL from it, downloads that image and then dispatches the
 * signal for its action type with the offer and the texture.
 */
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Preloader;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Data;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Models;
using strange.extensions.command.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Commands
{
    public class CheckShowSpecialOfferCommand : Command
    {
        [Inject]
        public AppStateModel AppStateModel { get; set; }

        [Inject]
        public BilliardsAssetManager AssetManager { get; set; }

        [Inject]
        public SpecialOffersModel SpecialOffersModel { get; set; }

        [Inject]
        public ShowedSpecialOffersModel ShowedSpecialOffersModel { get; set; }

        [Inject]
        public PrepareGoToSpecialOfferSignal PrepareGoToSpecialOfferSignal { get; set; }

        [Inject]
        public PrepareBuyItemSpecialOfferSignal PrepareBuyItemSpecialOfferSignal { get; set; }

        [Inject]
        public PrepareShowAdsSpecialOfferSignal PrepareShowAdsSpecialOfferSignal { get; set; }

        [Inject]
        public PrepareAddItemSpecialOfferSignal PrepareAddItemSpecialOfferSignal { get; set; }

        [Inject]
        public PrepareOpenUrlSpecialOfferSignal PrepareOpenUrlSpecialOfferSignal { get; set; }

        [Inject]
        public PrepareDisplayMessageSpecialOfferSignal PrepareDisplayMessageSpecialOfferSignal { get; set; }

        public override void Execute()
        {
            var offer = SpecialOffersModel.GetSpecialOffer(AppStateModel.FSM.CurrentState);
            // A null offer means nothing is available for this state, so nothing is recorded or
            // dispatched.
            if (offer != null)
            {
                // Recording happens before any download, so the promotion counts as shown even if
                // the banner never arrives or the action type is unknown.
                ShowedSpecialOffersModel.Promotions.Add(offer.PromotionID);

                if (offer.ActionType == "SHOW_ADS")
                {
                    PrepareShowAdsSpecialOfferSignal.Dispatch(offer);
                }
                else
                {
                    ParseOfferWithBanner(offer);
                }
            }
        }

        private void ParseOfferWithBanner(SpecialOfferData offer)
        {
            // The dispatch happens inside the nested callbacks: first the text arrives, then the
            // image is fetched from the URL that the text yields.
            AssetManager.DownloadText(offer.Banner, (text) =>
            {
                string bannerUrl = GetBannerUrl(text);
                AssetManager.DownloadImage(bannerUrl, (texture) =>
                {
                    ParseWindowType(offer.ActionType, texture, offer);
                });
            });
        }

        private string GetBannerUrl(string html)
        {
            // The banner text must be JSON with a string under hdpi_normal, and that string
            // becomes the image URL.
            var json = new JSON(html, -2, false, false);
            return json["hdpi_normal"].str;
        }

        private void ParseWindowType(string actionType, Texture2D texture, SpecialOfferData offert)
        {
            switch (actionType)
            {
                case "OPEN_SHOP":
                    PrepareGoToSpecialOfferSignal.Dispatch(offert, texture);
                    break;
                case "BUY_ITEM":
                    PrepareBuyItemSpecialOfferSignal.Dispatch(offert, texture);
                    break;
                case "ADD_ITEM":
                    PrepareAddItemSpecialOfferSignal.Dispatch(offert, texture);
                    break;
                case "OPEN_URL":
                    PrepareOpenUrlSpecialOfferSignal.Dispatch(offert, texture);
                    break;
                case "DISPLAY_MESSAGE":
                    PrepareDisplayMessageSpecialOfferSignal.Dispatch(offert, texture);
                    break;
                // An unrecognised action type is only logged, so no window is prepared.
                default:
                    Debug.LogError("ParseSpecialOfferCommand -> ParseWindowType -> " + actionType);
                    break;
            }
        }
    }
}
