using UnityEngine;
using System;
using Assets.Scripts.Billiards.App.Models;
using UnityEngine.Advertisements;

namespace Assets.Scripts.Billiards.App.Services
{
    public class AdsService
    {
        public AdsService()
        {
            string gameId = null;
#if UNITY_ANDROID
            gameId = "ANDROID_ADS_GAME_ID";
#elif UNITY_IOS
			gameId = "IOS_ADS_GAME_ID";
#else
			gameId = "DEFAULT_ADS_GAME_ID";
#endif
            if (Advertisement.isSupported && !Advertisement.isInitialized)
            {
                Advertisement.Initialize(gameId, false);
            }
        }

        public bool IsAdReady() {
            return Advertisement.IsReady();
        }

        public void ShowAd(Action OnSuccessCallback, Action<ShowResult> OnFailCallback)
        {
            var options = new ShowOptions();

            options.resultCallback = x => {
                if (x == ShowResult.Finished)
                    OnSuccessCallback();
                else
                    OnFailCallback(x);
            };

            Advertisement.Show(string.Empty, options);
        }
    }
}
