/*
 * Plain record for one parsed offer. The constructor sets MAIN_LOBBY as the default place and
 * starts with no conditions. Data carries the payload item or url string, which the prepare
 * commands use as a product, a URL or a shop kind.
 */
using System;
using System.Collections.Generic;
using Assets.Scripts.Billiards.App.Models;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Data
{
    public class SpecialOfferData
    {
        public int Priority;
        public String ActionType;
        public int PromotionID;
        public String Banner;
        public String Data;
        public List<AppStates> Places;
        public List<ShowSpecialOfferConditions> Conditions;

        public SpecialOfferData()
        {
            Places = new List<AppStates>() { AppStates.MAIN_LOBBY };
            Conditions = new List<ShowSpecialOfferConditions>();
        }
    }
}
