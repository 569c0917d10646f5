/*
 * Shows the player's gamechips count. It snaps to the model value at start and animates to the
 * model value on each GamechipsCountChangedSignal. For a bonus animation flagged
 * fakeCounterAnimation, it snaps to the VO's initialCounterValue and then animates up to the model
 * value.
 */
using Assets.Scripts.Billiards.App.Signals;
using strange.extensions.signal.impl;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Shop.TopBar.Counters
{
    public class GamechipsShopBarItemsCounter : ShopBarItemsCounter
    {
        [Inject]
        public GamechipsCountChangedSignal GamechipsCountChangedSignal { get; set; }

        [Inject]
        public GamechipsBonusAnimationSignal GamechipsBonusAnimationSignal { get; set; }

        [PostConstruct]
        public override void Init()
        {
            // Base Init must run first, because it fetches the CounterValueChanger that
            // SetValueText uses.
            base.Init();
            SetValueText(PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Gamechips.Value, true);
            GamechipsCountChangedSignal.AddListener(OnGameChipsCountChanged);
            GamechipsBonusAnimationSignal.AddListener(OnGamechipsBonusAnimation);
        }

        private void OnGamechipsBonusAnimation(BonusAnimationSignalVO signalVO)
        {
            if (signalVO.fakeCounterAnimation)
            {
                SetValueText(signalVO.initialCounterValue, true);
                SetValueText(PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Gamechips.Value);
            }
        }

        protected override void OnDestroy()
        {
            // Both signal listeners are removed here.
            GamechipsCountChangedSignal.RemoveListener(OnGameChipsCountChanged);
            GamechipsBonusAnimationSignal.RemoveListener(OnGamechipsBonusAnimation);

            base.OnDestroy();
        }

        private void OnGameChipsCountChanged(long value)
        {
            // The signal's value is ignored, and the count is read from the model instead.
            SetValueText(PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Gamechips.Value);
        }
    }
}
