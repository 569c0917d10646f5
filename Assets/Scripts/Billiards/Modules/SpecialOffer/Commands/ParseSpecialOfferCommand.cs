/*
 * Turns the server's offer response into SpecialOfferData entries and loads them into
 * SpecialOffersModel, and does nothing when the special-offers feature is unavailable. Execute
 * reads the crm_offers array and builds one entry per element. Each entry gets a banner from
 * GetLanguage plus the places and conditions parsed from its payload. The list goes to the model
 * sorted by descending priority. Exceptions inside the parse are caught and logged with the raw
 * response, so a malformed reply does not propagate out of the command.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.Billiards.Modules.SpecialOffer.Data;
using UnityEngine;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.SpecialOffer.Commands
{
    public class ParseSpecialOfferCommand : strange.extensions.command.impl.Command
    {
        [Inject]
        public string Response { get; set; }

        [Inject]
        public FeaturesAvailabilityModel FeaturesAvailabilityModel { get; set; }

        [Inject]
        public Models.SpecialOffersModel SpecialOffersModel { get; set; }

        [Inject]
        public ApplicationModel ApplicationModel { get; set; }

        public override void Execute()
        {
            if (!FeaturesAvailabilityModel.IsFeatureAvailable(FeatureType.SPECIAL_OFFERS))
                return;

            try
            {
                var json = new JSON(Response);
                var array = json["crm_offers"];

                // The model is cleared only when the response holds at least one offer, so an
                // empty crm_offers array leaves the offers already held untouched. If an exception
                // is thrown after Clear, AddOfferts is never reached and the model stays empty.
                if(array.Count > 0)
                {
                    SpecialOffersModel.Clear();

                    var offers = new List<SpecialOfferData>();
                    for(var i = 0; i < array.Count; i++)
                    {
                        var item = new SpecialOfferData();

                        item.ActionType = array[i]["action_type"].str;

                        var urls = array[i]["banner_urls"];
                        item.Banner = GetLanguage(urls);

                        item.Priority = (int)array[i]["priority"].n;
                        item.PromotionID = (int)array[i]["promotion_id"].n;

                        // When a payload has both item and url, the url check runs second, so its
                        // value is the one left in Data.
                        if(array[i].HasField("payload") && array[i]["payload"].HasField("item"))
                        {
                            item.Data = array[i]["payload"]["item"].str;
                        }

                        if (array[i].HasField("payload") && array[i]["payload"].HasField("url"))
                        {
                            item.Data = array[i]["payload"]["url"].str;
                        }

                        // Clearing the list below drops the MAIN_LOBBY default set by the
                        // SpecialOfferData constructor, so a places array replaces that default.
                        // An offer with no places array, or with a non-array value there, keeps
                        // MAIN_LOBBY.
                        if (array[i].HasField("payload") && array[i]["payload"].HasField("places"))
                        {
                            var arrayPlaces = array[i]["payload"]["places"];
                            if(arrayPlaces.IsArray)
                            {
                                item.Places.Clear();
                                for(var j = 0; j < arrayPlaces.Count; j++)
                                {
                                    var úrlStr = arrayPlaces[j].str;
                                    try
                                    {
                                        // Parsing ignores case, so main_lobby matches
                                        // AppStates.MAIN_LOBBY. An unknown name is logged and
                                        // skipped, and the rest of the offer is still kept.
                                        var Place = (AppStates)System.Enum.Parse(typeof(AppStates), úrlStr, true);
                                        item.Places.Add(Place);
                                    }
                                    catch
                                    {
                                        Debug.LogError("ParseSpecialOfferCommand -> Enum.Parse -> " + úrlStr);
                                    }
                                }
                            }
                        }

                        if (array[i].HasField("payload") && array[i]["payload"].HasField("conditions"))
                        {
                            var arrayConditions = array[i]["payload"]["conditions"];
                            if (arrayConditions.IsArray)
                            {
                                item.Conditions.Clear();
                                for (int j = 0; j < arrayConditions.Count; j++)
                                {
                                    var úrlStr = arrayConditions[j].str;
                                    try
                                    {
                                        // Same case-insensitive parse as places; an unknown
                                        // condition name is logged and skipped.
                                        var Condition = (ShowSpecialOfferConditions)System.Enum.Parse(typeof(ShowSpecialOfferConditions), úrlStr, true);
                                        item.Conditions.Add(Condition);
                                    }
                                    catch
                                    {
                                        Debug.LogError("ParseSpecialOfferCommand -> Enum.Parse -> " + úrlStr);
                                    }
                                }
                            }
                        }

                        offers.Add(item);
                    }

                    // OrderByDescending keeps equal keys in response order, so priorities 1, 5, 3
                    // arrive as 5, 3, 1. SpecialOffersModel.GetSpecialOffer returns the first
                    // eligible entry, so the higher priority wins within a batch.
                    SpecialOffersModel.AddOfferts(offers.OrderByDescending(o => o.Priority).ToList());
                }
            }
            catch
            {
                Debug.LogError("ParseSpecialOfferCommand -> parse request -> " + Response);
            }
        }

        /// <summary>
        /// Picks the banner URL for the app language from a map keyed by language code. The key is
        /// the part of ApplicationModel.Language before the first underscore, so de_DE looks up de.
        /// If that key is missing it falls back to the en entry, and if both are missing it returns
        /// an empty string.
        /// </summary>
        private string GetLanguage(JSON url)
        {
            var lan = ApplicationModel.Language.Split('_')[0];
            if (url.HasField(lan))
            {
                return url[lan].str;
            }
            if (url.HasField("en"))
            {
                return url["en"].str;
            }
            return string.Empty;
        }
    }
}
