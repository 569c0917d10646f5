/*
 * Holds game config data for cups and tables, plus four lists of collectible item configs. The
 * constructor creates all of them empty, so none is null before loading. GetCollectibleModel
 * searches the lists by id in a fixed order: avatar frames, balls, cues, then avatar views.
 */
using System.Collections.Generic;
using Assets.Scripts.ActionPool.Collectible;
using Assets.Scripts.Billiards.Modules.Lobby.GameConfig;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Models
{
    public class ConfigModel
    {
        public GameConfigData CupConfigs;
        public GameConfigData TableConfigs;

        public List<CollectibleItemConfigModel> AvatarViews;
        public List<CollectibleItemConfigModel> AvatarFrames;
        public List<CollectibleItemConfigModel> BallsView;
        public List<CollectibleItemConfigModel> CueView;
        public string AffiliateId = "YOUR_AFFILIATE_ID";
        public string AppName = "TimeCues";

        public ConfigModel()
        {
            CupConfigs = new GameConfigData();
            TableConfigs = new GameConfigData();
            AvatarViews = new List<CollectibleItemConfigModel>();
            AvatarFrames = new List<CollectibleItemConfigModel>();
            BallsView = new List<CollectibleItemConfigModel>();
            CueView = new List<CollectibleItemConfigModel>();
        }

        /// <summary>
        /// Linear scan in which the first match wins, so an id repeated across lists resolves to
        /// the list searched earlier.
        /// </summary>
        public CollectibleItemConfigModel GetCollectibleModel(string id)
        {
            foreach (var viewCosmetic in AvatarFrames)
            {
                if(viewCosmetic.id == id)
                {
                    return viewCosmetic;
                }
            }
            foreach (var viewCosmetic in BallsView)
            {
                if (viewCosmetic.id == id)
                {
                    return viewCosmetic;
                }
            }

            foreach (var viewCosmetic in CueView)
            {
                if (viewCosmetic.id == id)
                {
                    return viewCosmetic;
                }
            }

            foreach (var viewCosmetic in AvatarViews)
            {
                if (viewCosmetic.id == id)
                {
                    return viewCosmetic;
                }
            }

            // No list held the id, so an error is logged and null is returned; callers must handle
            // null.
            Debug.LogError("ConfigModel: GetCollectibleModel for " + id);
            return null;
        }
    }
}
