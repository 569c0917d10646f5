/*
 * Holds app-wide values. The constructor fills Language from the current locale, sets a fixed
 * GameID and zero DeviceRuns, and leaves AppIsTerminate false.
 */
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Common.Helpers
{
    using strange.extensions.context.impl;
    using strange.extensions.injector.api;
    using UnityEngine;

    public class ApplicationModel
    {
        public string Language;

        public string GameID;

        public int DeviceRuns;

        public bool AppIsTerminate;

        public ApplicationModel()
        {
            Language = Globalization.GetLocale();
            GameID = "ACTIONPOOL";
            DeviceRuns = 0;
        }
    }
}
