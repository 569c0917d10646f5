/*
 * Component on the AssetsHolder prefab whose serialized lists hold preloaded assets;
 * AssetsHolderPreloaderTask instantiates it and copies its default avatar, shop sprites and sounds
 * into BilliardsAssetManager.
 */
using System.Collections.Generic;
using Assets.Scripts.Billiards.Modules.PlayerProfile.Controllers.Achievements;
using Assets.Scripts.Common.Helpers;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Preloader
{
    public class AssetPreloadHolder : StrangeBehaviour
    {
        public Texture2D DefaultAvatar;

        public List<Sprite> ShopGenericItem = new List<Sprite>();
        public List<AchievementSprites> Achievements = new List<AchievementSprites>();
        public List<Object> Sounds = new List<Object>();
        public List<GameObject> Prefabs = new List<GameObject>();
    }
}
