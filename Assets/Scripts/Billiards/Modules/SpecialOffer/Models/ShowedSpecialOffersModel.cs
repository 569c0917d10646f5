/*
 * Promotion IDs listed here are skipped by SpecialOffersModel.GetSpecialOffer.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Models
{
    public class ShowedSpecialOffersModel
    {
        public List<int> Promotions = new List<int>();
    }
}
