using System.Collections;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.App.WindowManager;
using Assets.Scripts.Common.Helpers;
using JetBrains.Annotations;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
    /// <summary>
    /// While the server answers that the games are down, shows the maintenance countdown and
    /// checks again when it ends. Any other answer, or none, lets loading go on.
    /// </summary>
    public class CheckMaintenancePreloaderTask : AbstractPreloaderTask
    {
        [Inject]
        [UsedImplicitly]
        public ShowMaintenanceSignal ShowMaintenanceSignal { get; set; }

        [Inject]
        [UsedImplicitly]
        public CloseTopWindowSignal CloseTopWindowSignal { get; set; }

        public override float Progress => 0;

        protected override IEnumerator TaskCoroutine()
        {
            var www = new WWW(WebAddress.UrlWithProvider() + "?r=datafeed/mobileVersion");
            yield return www;

            if (string.IsNullOrEmpty(www.error))
            {
                var json = new JSON(www.text);
                if (json.TryGetField("type") == "gamesdown")
                {
                    ShowMaintenanceSignal.Dispatch(json, () =>
                    {
                        CloseTopWindowSignal.Dispatch();
                        Start();
                    });
                    yield break;
                }
            }

            yield return base.TaskCoroutine();
        }
    }
}
