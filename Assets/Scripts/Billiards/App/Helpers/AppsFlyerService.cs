using System.Collections.Generic;

namespace Assets.Scripts.Billiards.App.Helpers
{
    /// <summary>
    /// Reports the app start, the player and the events (see AppsFlyerEvents) to AppsFlyer.
    /// </summary>
    public class AppsFlyerService
    {
        private const string DevKey = "APPSFLYER_DEV_KEY_PLACEHOLDER";

        public void InitializeAppsFlyer()
        {
            AppsFlyer.init(DevKey);
        }

        public void SetUserIDForAppsFlyer(string userId)
        {
            AppsFlyer.setCustomerUserID(userId);
        }

        public void TrackEvent(string eventName, Dictionary<string, string> eventValues)
        {
            AppsFlyer.trackRichEvent(eventName, eventValues);
        }
    }
}
