/*
 * Shows the player's gold count. It snaps to the model value at start and animates to the value
 * carried by each GoldCountChangedSignal. For a bonus animation flagged fakeCounterAnimation, it
 * snaps to the VO's initialCounterValue before animating to the model's gold.
 */
using Assets.Scripts.Billiards.App.Signals;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Shop.TopBar.Counters
{
    public class GoldShopBarItemsCounter : ShopBarItemsCounter
    {
        [Inject]
        public GoldCountChangedSignal GoldCountChangedSignal { get; set; }

        [Inject]
        public GoldBonusAnimationSignal GoldBonusAnimationSignal { get; set; }

        [PostConstruct]
        public override void Init()
        {
            // This must come before SetValueText, which needs the CounterValueChanger that base
            // Init fetches.
            base.Init();
            SetValueText(PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Gold.Value, true);
            GoldCountChangedSignal.AddListener(OnGoldCountChanged);
            GoldBonusAnimationSignal.AddListener(OnGoldBonusAnimation);
        }

        private void OnGoldBonusAnimation(BonusAnimationSignalVO signalVO)
        {
            if (signalVO.fakeCounterAnimation)
            {
                SetValueText(signalVO.initialCounterValue, true);
                SetValueText(PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Gold.Value);
            }
        }

        protected override void OnDestroy()
        {
            GoldCountChangedSignal.RemoveListener(OnGoldCountChanged);
            GoldBonusAnimationSignal.RemoveListener(OnGoldBonusAnimation);

            base.OnDestroy();
        }

        private void OnGoldCountChanged(long value)
        {
            // Unlike the gamechips counter, this shows the signal's value directly rather than
            // reading the model again.
            SetValueText(value);
        }
    }
}
