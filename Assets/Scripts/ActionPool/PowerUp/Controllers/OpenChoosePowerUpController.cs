/*
 * Turns a click on the assigned button into ShowChoosePowerUpSignal, followed by a PowerUp
 * button-click analytics event. The click listener is added in Start and removed in OnDestroy.
 */
using Assets.Scripts.ActionPool.Analytics;
using Assets.Scripts.ActionPool.Analytics.Helper;
using Assets.Scripts.ActionPool.PowerUp.Signals;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using UnityEngine.UI;


namespace Assets.Scripts.ActionPool.PowerUp.Controllers
{
    public class OpenChoosePowerUpController : StrangeBehaviour
    {
        [SerializeField]
        private Button button;

        [Inject]
        public ShowChoosePowerUpSignal ShowChoosePowerUpSignal { get; set; }

        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        protected override void Start()
        {
            base.Start();
            button.onClick.AddListener(OnButtonPressed);
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
            button.onClick.RemoveListener(OnButtonPressed);
        }

        /// <summary>
        /// The signal is dispatched first, so the analytics call runs after the signal's handlers.
        /// </summary>
        private void OnButtonPressed()
        {
            ShowChoosePowerUpSignal.Dispatch();
            SendButtonClickedAnalyticsEvent();
        }

        private void SendButtonClickedAnalyticsEvent()
        {
            AnalyticsEvents.SendButtonClickedEvent(ButtonID.PowerUp);
        }
    }
}
