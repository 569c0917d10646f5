/*
 * Puts the bundle and Resources repositories behind one interface. Bundles are asked first, and
 * Resources only when the bundles return nothing. The lookup by bundle name searches bundles
 * alone. The async lookup starts the Resources load only from the bundle repository's failure
 * callback, so a success from either source reaches the caller's successCallback.
 */
using Assets.Scripts.Common.Helpers;
using System;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Services.Assets
{
    public class AssetsManager : IAssetsRepository
    {
        [Inject] public AssetBundlesRepository AssetsBundlesRepository { get; set; }
        [Inject] public ResourcesRepository ResourcesRepository { get; set; }

        public bool AssetExists(string name)
        {
            // True if either source knows the name. Each repository checks names in its own way.
            return AssetsBundlesRepository.AssetExists(name) || ResourcesRepository.AssetExists(name);
        }

        public T GetByName<T>(string name) where T : UnityEngine.Object
        {
            T bundle = AssetsBundlesRepository.GetByName<T>(name);
            if (bundle == null)
                bundle = ResourcesRepository.GetByName<T>(name);

            return bundle;
        }

        public T GetByName<T>(string name, string bundleName) where T : UnityEngine.Object
        {
            // Returns null when that bundle lacks the asset. Resources is not tried.
            T asset = AssetsBundlesRepository.GetByName<T>(name, bundleName);
            return asset;
        }

        public void GetByNameAsync<T>(string name, Action<T> successCallback, Action failureCallback) where T : UnityEngine.Object
        {
            AssetsBundlesRepository.GetByNameAsync<T>(name,
                x => {
                    successCallback(x);
                },
                () => {
                    ResourcesRepository.GetByNameAsync<T>(name, x => {
                        successCallback(x);
                    }, () =>
                    {
                        failureCallback();
                    });
                }
            );
        }
    }
}
