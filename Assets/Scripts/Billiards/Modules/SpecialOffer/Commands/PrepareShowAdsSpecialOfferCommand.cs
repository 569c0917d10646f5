/*
 * Shows an ad for an offer without building any window, and acts only when the ad system reports
 * ready. In that case it claims the promotion and removes the offer from SpecialOffersModel before
 * calling Advertisement.Show. When no ad is ready, nothing happens and the offer stays in the
 * model.
 */
using UnityEngine;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Data;
using UnityEngine.Advertisements;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Models;
using Assets.Scripts.Billiards.App.Services.Player;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Commands
{
    public class PrepareShowAdsSpecialOfferCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public SpecialOfferData Offer { get; set; }

        [Inject]
        public IPlayerService PlayerService { get; set; }

        [Inject]
        public SpecialOffersModel SpecialOffersModel { get; set; }

        public override void Execute()
        {
            if (Advertisement.IsReady())
            {
                PlayerService.ClaimSpecialOffer(Offer.PromotionID);
                SpecialOffersModel.RemoveOffer(Offer);
                Advertisement.Show();
            }
        }
    }
}
