/*
 * Shows the hearts count, snapping to it at start and animating on each ValueChanged event of the
 * hearts value. That event is subscribed directly rather than through a signal, and it is
 * unsubscribed in OnDestroy.
 */
using Assets.Scripts.Billiards.App.Signals;
using DG.Tweening;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Shop.TopBar.Counters
{
    public class HeartsShopBarItemsCounter : ShopBarItemsCounter
    {
        [PostConstruct]
        public override void Init()
        {
            base.Init();
            SetValueText(PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Hearts.Value, true);
            PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Hearts.ValueChanged += OnPowerUpsCountChanged;
        }

        protected override void OnDestroy()
        {
            PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Hearts.ValueChanged -= OnPowerUpsCountChanged;

            base.OnDestroy();
        }

        private void OnPowerUpsCountChanged()
        {
            // The event passes no value, so the current count is read back from the model.
            SetValueText((long)PlayerGamestateModel.PlayerInventoryModel.InGameCurrency.Hearts);
        }
    }
}
