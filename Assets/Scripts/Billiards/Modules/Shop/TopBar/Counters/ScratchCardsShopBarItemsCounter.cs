/*
 * Shows the scratch card count, snapping to the inventory value at construction and then animating
 * to the value carried by each ScratchCardsCountChangedSignal. The listener is removed in
 * OnDestroy before the base cleanup runs.
 */
using Assets.Scripts.Billiards.App.Signals;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Shop.TopBar.Counters
{
    public class ScratchCardsShopBarItemsCounter : ShopBarItemsCounter
    {
        [Inject]
        public ScratchCardsCountChangedSignal ScratchCardsCountChangedSignal { get; set; }

        [PostConstruct]
        public override void Init()
        {
            // Runs first so that valueChanger is set before SetValueText is called.
            base.Init();
            SetValueText(PlayerGamestateModel.PlayerInventoryModel.ScratchCards.Value, true);
            ScratchCardsCountChangedSignal.AddListener(OnScratchCardsCountChanged);
        }

        protected override void OnDestroy()
        {
            ScratchCardsCountChangedSignal.RemoveListener(OnScratchCardsCountChanged);

            base.OnDestroy();
        }

        private void OnScratchCardsCountChanged(long value)
        {
            SetValueText(value);
        }
    }
}
