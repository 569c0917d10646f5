/*
 * Waits for the required-bundle list, loads each blocking bundle one after another, then
 * initializes the vocabulary with the current locale and completes; Progress is always 0.
 */
using System.Collections;
using Assets.Scripts.Billiards.App.Services;
using Assets.Scripts.Billiards.App.Services.Assets;
using Assets.Scripts.Common.Helpers;
using JetBrains.Annotations;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
    public class AssetsBundlesPreloaderTask : AbstractPreloaderTask
    {
        [Inject]
        [UsedImplicitly]
        public RequiredBundlesService RequiredBundlesService { get; set; }

        [Inject]
        [UsedImplicitly]
        public AssetBundlesRepository AssetBundlesRepository { get; set; }

        [Inject]
        [UsedImplicitly]
        public IVocabularyService VocabularyService { get; set; }

        public override float Progress => 0;

        protected override IEnumerator TaskCoroutine()
        {
            // RequiredBlockingBundles is read only after this request has been yielded.
            yield return RequiredBundlesService.GetRequiredAssets();

            foreach (var bundle in RequiredBundlesService.RequiredBlockingBundles)
            {
                // Yielding each load serializes them, so the next bundle starts only after the
                // previous one finishes.
                yield return AssetBundlesRepository.LoadByURL(bundle.url, bundle.version);
            }

            // Runs only after every blocking bundle load has finished.
            VocabularyService.Initialize(Globalization.GetLocale());

            yield return base.TaskCoroutine();
        }
    }
}
