/*
 * Base for the shop top-bar counters. Init fetches the CounterValueChanger on the same object and
 * listens for SetCountersToZeroSignal. SetValueText either sets the shown value at once or hands
 * it to the changer's SetValue, so subclasses must call base Init before their first SetValueText.
 */
using Assets.Scripts.Billiards.App.Components;
using Assets.Scripts.Billiards.App.Models.PlayerModels;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Common.Helpers;
using DG.Tweening;
using UnityEngine.UI;

namespace Assets.Scripts.Billiards.Modules.Shop.TopBar.Counters
{
    public abstract class ShopBarItemsCounter : StrangeBehaviour
    {
        [Inject]
        public PlayerGamestateModel PlayerGamestateModel { get; set; }

        [Inject]
        public SetCountersToZeroSignal SetCountersToZeroSignal { get; set; }

        protected CounterValueChanger valueChanger;

        [PostConstruct]
        public virtual void Init()
        {
            valueChanger = GetComponent<CounterValueChanger>();
            SetCountersToZeroSignal.AddListener(SetCountersToZero);
        }

        protected override void OnDestroy()
        {
            SetCountersToZeroSignal.RemoveListener(SetCountersToZero);
            base.OnDestroy();
        }

        private void SetCountersToZero()
        {
            // This kills the DOTween tweens whose target is the changer, so a running count
            // animation with that target cannot overwrite the zero; the Text is then also set to
            // "0" directly.
            DOTween.Kill(valueChanger);
            SetValueText(0, true);
            GetComponent<Text>().text = "0";
        }

        protected void SetValueText(long value, bool immediatelly = false)
        {
            if (immediatelly)
            {
                valueChanger.SetValueImmediatelly(value);
            }
            else
            {
                valueChanger.SetValue(value);
            }
        }
    }
}
