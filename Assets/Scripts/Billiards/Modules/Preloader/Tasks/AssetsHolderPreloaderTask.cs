/*
 * Asynchronously loads the AssetsHolder prefab from Resources, instantiates it and copies its shop
 * sprites, default avatar and sounds into BilliardsAssetManager. A native audio pool of 32 is
 * created and each sound is registered both as an AudioClip and as a native audio id for
 * Sounds/<name>.mp3. SoundSystem is then initialized, MapRootSoundSignal dispatched, and the task
 * completes. Progress follows the Resources request.
 */
using System.Collections;
using Assets.Scripts.Billiards.App;
using Assets.Scripts.Billiards.App.Signals;
using Assets.Scripts.Billiards.Modules.Preloader;
using JetBrains.Annotations;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
    public class AssetsHolderPreloaderTask : AbstractPrefabPreloaderTask
    {
        [Inject]
        [UsedImplicitly]
        public BilliardsAssetManager AssetManager { get; set; }

        [Inject]
        [UsedImplicitly]
        public MapRootSoundSignal MapRootSoundSignal { get; set; }

        [Inject]
        [UsedImplicitly]
        public IInjector Injector { get; set; }

        [Inject]
        [UsedImplicitly]
        public SoundSystem SoundSystem { get; set; }

        protected override IEnumerator TaskCoroutine()
        {
            resourceRequest = Resources.LoadAsync("Prefabs/AssetManager/AssetsHolder");
            yield return resourceRequest;
            
            var loadManagedAsset = Asset as GameObject ;
            // The instantiated holder stays in the scene; only its component's lists are read.
            var instantiatedAsset = Object.Instantiate(loadManagedAsset);
            var preloadHolder = instantiatedAsset.GetComponent<AssetPreloadHolder>();

            foreach (var item in preloadHolder.ShopGenericItem)
            {
                // Dictionary.Add throws on a duplicate key, so shop sprite names must be unique
                // and this may run only once.
                AssetManager.ShopSpriteDictionary.Add(item.name,item);
            }
            AssetManager.DefalutAvatar = preloadHolder.DefaultAvatar;
            
            AndroidNativeAudio.makePool (32);
            // The foreach casts every entry to AudioClip, so the Sounds list may contain only
            // AudioClips or null.
            foreach (AudioClip item in preloadHolder.Sounds)
            {
                // Null entries are logged and skipped, so neither dictionary gets a key for them.
                if (item == null)
                {
                    Debug.LogWarning("AssetsHolderPreloaderTask: audio item == null");
                    continue;
                }
                AssetManager.AudioClipsDictionary.Add(item.name, item);
                AssetManager.AndroidAudioClipsDictionary
                    .Add(item.name, AndroidNativeAudio.load("Sounds/" + item.name + ".mp3"));
            }

            // Runs only after both sound dictionaries are filled.
            SoundSystem.Init();

            MapRootSoundSignal.Dispatch();
            yield return base.TaskCoroutine();
        }
    }
}
