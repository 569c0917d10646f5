/*
 * When the component starts, sends one login-screen-shown analytics event, once for each instance
 * that starts.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.ActionPool.Analytics.Components
{
    public class AnalyticsLoginScreen : StrangeBehaviour
    {
        [Inject]
        public AnalyticsEvents AnalyticsEvents { get; set; }

        protected override void Start()
        {
            base.Start();
            AnalyticsEvents.SendShowLoginScreenEvent();
        }
    }
}
