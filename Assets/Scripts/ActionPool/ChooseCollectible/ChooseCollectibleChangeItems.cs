/*
 * Fills the shop's item grid for the tab chosen through SwitchTabSignal. Collectible tabs sort the
 * configured items with the equipped one first, hand them to ChooseCollectibleItemGenerator and
 * bind each spawned item's active marker to the matching equipped-item value; the currency tab
 * clears those items and has ChooseCollectibleCurrencyItemGenerator add currency entries. After
 * each switch the grid height is recomputed, the scroll view jumps to the top and a shop-tab
 * analytics event is sent.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.ActionPool.Analytics;
using Assets.Scripts.ActionPool.Analytics.Helper;
using Assets.Scripts.ActionPool.ChooseCollectible.Generators;
using Assets.Scripts.ActionPool.ChooseCollectible.Items;
using Assets.Scripts.ActionPool.Collectible;
using Assets.Scripts.Billiards.App.Models;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Services.Player;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.Scripts.ActionPool.ChooseCollectible
{
    public class ChooseCollectibleChangeItems : StrangeBehaviour, IPoolableBehaviour
    {
        [Inject]
        public PlayerGamestateModel GamestateModel { get; set; }
        
        [Inject]
        public ConfigModel ConfigModel { get; set; }

        [Inject]
        public IPlayerService PlayerService { get; set; }
        
        [Inject]
        public PoolGlobal PoolGlobal { get; set; }
        
        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }
        
        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }
        
        [Inject]
        public SwitchTabSignal SwitchTabSignal { get; set; }
        
        [SerializeField]
        private ChooseCollectibleItemGenerator CollectibleItemGenerator;
        
        [SerializeField]
        private ChooseCollectibleCurrencyItemGenerator CurrencyItemGenerator;
        
        [SerializeField]
        private GridLayoutGroup GridLayoutGroup;
        
        [SerializeField]
        private GameObject AvatarFrameItem;
        
        [SerializeField]
        private GameObject AvatarViewItem;
        
        [SerializeField]
        private GameObject BallViewItem;
        
        [SerializeField]
        private GameObject CueViewItem;

        RectTransform RectTransform;
        
        [SerializeField]
        private ScrollRect scrollRect;
        
        protected override void Awake ()
        {
            base.Awake();
            // Awake caches this object's RectTransform and replaces the serialized GridLayoutGroup
            // with the one on this object; CalculateHeight depends on both.
            RectTransform = GetComponent<RectTransform>();
            GridLayoutGroup = GetComponent<GridLayoutGroup>();
        }

        // -----------------  POOL BEHAVIOUR  -------------------------------------------------------
        
        public void StartAfterPool()
        {
            // The listener is added each time the object leaves the pool and removed in
            // OnReturnToPool, so a pooled instance does not react to tab switches while it sits
            // unused.
            SwitchTabSignal.AddListener(OnTabSwitch);
        }

        public void OnReturnToPool()
        {
            SwitchTabSignal.RemoveListener(OnTabSwitch);
        }

        private void OnTabSwitch(ChooseCollectibleTab tab)
        {
            // Only the four tabs listed change the grid; any other tab value leaves it as it is.
            switch (tab)
            {
                case ChooseCollectibleTab.CURRENCY:
                    ShowCurrency();
                    break;
                case ChooseCollectibleTab.CUES:
                    ShowCues();
                    break;
                case ChooseCollectibleTab.AVATAR_FRAMES:
                    ShowAvatarsFrame();
                    break;
                case ChooseCollectibleTab.BALLS:
                    ShowBallViews();
                    break;
            }
        }

        //---------------------------------------------

        public void ShowAvatarsFrame()
        {
            SwitchCategory(ConfigModel.AvatarFrames, AvatarFrameItem, GamestateModel.ActiveCollectible.AvatarFrame);
            AnalyticsEvents.SendShopTabEvent( ShopTabID.AvatarsFrame);
        }

        public void ShowAvatarsView()
        {
            SwitchCategory(ConfigModel.AvatarViews, AvatarViewItem, GamestateModel.ActiveCollectible.AvatarView);
            AnalyticsEvents.SendShopTabEvent( ShopTabID.AvatarsView);
        }

        public void ShowCues()
        {
            SwitchCategory(ConfigModel.CueView, CueViewItem, GamestateModel.ActiveCollectible.ActiveCue);
            AnalyticsEvents.SendShopTabEvent( ShopTabID.Cues);
        }

        public void ShowBallViews()
        {
            SwitchCategory(ConfigModel.BallsView, BallViewItem, GamestateModel.ActiveCollectible.BallView);
            AnalyticsEvents.SendShopTabEvent( ShopTabID.BallViews);
        }

        public void ShowCurrency()
        {
            // Clearing the collectible generator first stops any spawn still in progress and
            // removes its items before the currency items are added.
            CollectibleItemGenerator.RemoveAllObjects();
            CurrencyItemGenerator.ChangeItems();
            // The grid is sized for nine cells, whatever the length of the currency list.
            CalculateHeight(9);
            scrollRect.normalizedPosition = new Vector2(0, 1);
            AnalyticsEvents.SendShopTabEvent( ShopTabID.Currency);
            CollectibleItemGenerator.ResetCurrentPool();
        }

        public void SwitchCategory(List<CollectibleItemConfigModel> items, GameObject ItemPrefab, NotifiableValue<string> activeItemInitializer)
        {
            // OrderBy with ToList builds a new list; the config list passed in is not reordered.
            items = items.OrderBy(i => GetDisplayOrder(i, activeItemInitializer)).ToList();
            CollectibleItemGenerator.ChangeItems(items, ItemPrefab, (obj) =>
                {
                    // The callback runs for each spawned item after its model is set, so the
                    // active controller compares against the right item id; prefabs without a
                    // ChooseCollectibleActiveController are left as they are.
                    ChooseCollectibleActiveController controller = obj.GetComponentInChildren<ChooseCollectibleActiveController>();
                    if (controller)
                    {
                        controller.Init(activeItemInitializer);
                    }
                }
            );
            
            // The height uses the full item count even though the generator may still be adding
            // later items over several frames, so the scroll area has its final size from the
            // start.
            CalculateHeight(items.Count);
            scrollRect.normalizedPosition = new Vector2(0, 1);
        }

        // --------------------------------------------------

        private void CalculateHeight(int count)
        {
            // This is the same formula as in ChooseAvatarViewController. Example: a width of 600
            // with cells of 180 plus 20 spacing gives 3 per row. Eight items give 8/3 rounded up,
            // 3 rows, times a row height of 200, 600.
            float lineCount = Mathf.Max(1f, Mathf.Floor(RectTransform.rect.width / (GridLayoutGroup.cellSize.x + GridLayoutGroup.spacing.x)));
            // Because lineCount is a float, the int count is divided as a float, so the partial
            // row is still there for Ceil to round.
            lineCount = Mathf.Ceil(count / lineCount);
            lineCount *= (GridLayoutGroup.cellSize.y + GridLayoutGroup.spacing.y);
            RectTransform.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, lineCount);
        }
        
        // ------------------------------------

        public void OnScroll(Vector2 v)
        {
            // Stores the vertical scroll position for the generator's spawn loop, which, after its
            // seventh item, adds each further item only once this value is below 0.2.
            CollectibleItemGenerator.currentScrollY = v.y;
        }
        // -------------------------------------------------

        private int GetDisplayOrder(CollectibleItemConfigModel item, NotifiableValue<string> activeItemInitializer)
        {
            // Sort key for SwitchCategory: 0 for the equipped item, 1 for a visible item not
            // owned, 2 for any owned item (hidden or not), 3 for a hidden item not owned. Example:
            // equipped cue A, owned B, unowned visible C and hidden unowned D sort as A, C, B, D;
            // OrderBy is stable, so equal keys keep config order. Ownership is tested with
            // List.Contains on the inventory's TableItems.
            List<CollectibleItemConfigModel> ownedItems = PlayerGamestateModel.PlayerInventoryModel.TableItems.Value;

            if (item.id == activeItemInitializer.Value)
            {
                return 0;
            }

            if (!item.hidden && !ownedItems.Contains(item))
            {
                return 1;
            }

            if (ownedItems.Contains(item))
            {
                return 2;
            }

            return 3;
        }
    }
}
