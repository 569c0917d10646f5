/*
 * Stores the parsed offers and, for a given app state, picks the next one to show.
 */
using System;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Data;
using Assets.Scripts.Billiards.App.Models;
using System.Collections.Generic;
using System.Linq;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Models
{
    public class SpecialOffersModel
    {
        private List<SpecialOfferData> Offers = new List<SpecialOfferData>();

        [Inject]
        public ShowedSpecialOffersModel ShowedSpecialOffersModel { get; set; }

        public void Clear()
        {
            Offers.Clear();
        }

        /// <summary>
        /// Appends without removing duplicates; ParseSpecialOfferCommand calls Clear before each
        /// non-empty batch.
        /// </summary>
        public void AddOfferts(List<SpecialOfferData> offers)
        {
            Offers.AddRange(offers);
        }

        /// <summary>
        /// Returns the first offer in list order whose places include the given one and whose
        /// promotion ID is not in ShowedSpecialOffersModel, or null if none matches.
        /// </summary>
        public SpecialOfferData GetSpecialOffer(AppStates Place)
        {
            foreach (var offer in Offers)
            {
                if (offer.Places.Contains(Place) && !ShowedSpecialOffersModel.Promotions.Contains(offer.PromotionID))
                {
                    return offer;
                }
            }

            return null;
        }

        /// <summary>
        /// List.Remove matches by reference here and removes only the first occurrence.
        /// </summary>
        public void RemoveOffer(SpecialOfferData offer)
        {
            Offers.Remove(offer);
        }
    }
}
