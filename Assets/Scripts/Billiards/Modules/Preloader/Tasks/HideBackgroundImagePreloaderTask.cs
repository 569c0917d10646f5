/*
 * Dispatches the signal that hides the preloader image, then finishes through the base coroutine
 * at once without waiting for any fade. Its reported progress stays zero throughout.
 */
using System.Collections;
using Assets.Scripts.Billiards.App.Signals;
using JetBrains.Annotations;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
    /// <summary>
    /// Fades out the loading screen's background image.
    /// </summary>
    public class HideBackgroundImagePreloaderTask : AbstractPreloaderTask
    {
        [Inject]
        [UsedImplicitly]
        public HidePreloaderImageSignal HidePreloaderImageSignal { get; set; }

        public override float Progress => 0;

        protected override IEnumerator TaskCoroutine()
        {
            HidePreloaderImageSignal.Dispatch();
            yield return base.TaskCoroutine();
        }
    }
}
