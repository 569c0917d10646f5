/*
 * Starts a separate load coroutine for each non-blocking bundle and completes without waiting for
 * them; Progress is always 0.
 */
using System.Collections;
using Assets.Scripts.Billiards.App.Services.Assets;
using JetBrains.Annotations;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
    public class AssetsBundlesNonBlockingPreloader : AbstractPreloaderTask
    {
        [Inject]
        [UsedImplicitly]
        public RequiredBundlesService RequiredBundlesService { get; set; }

        [Inject]
        [UsedImplicitly]
        public AssetBundlesRepository AssetBundlesRepository { get; set; }

        public override float Progress => 0;

        protected override IEnumerator TaskCoroutine()
        {
            foreach (var bundle in RequiredBundlesService.RequiredNonBlockingBundles)
            {
                // Not yielded: each load runs on its own, and this task completes as soon as all
                // of them have been started.
                CoroutineRunner.StartCoroutine(AssetBundlesRepository.LoadByURL(bundle.url, bundle.version));
            }
            yield return base.TaskCoroutine();
        }
    }
}
