/*
 * Keeps the asset bundles downloaded so far and looks up assets across them. The LoadByURL
 * coroutines download a bundle, register it and load all its assets. Later lookups search the
 * bundles in the order they were added. The synchronous lookups strip the directory and extension
 * from the name, try a direct load, then scan all assets of the type for a name match. The async
 * lookup runs a similar search as a coroutine on the injected runner and reports through
 * callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using strange.extensions.context.impl;
using System.IO;
using Assets.Scripts.Common.Helpers;
using System.Linq;

namespace Assets.Scripts.Billiards.App.Services.Assets
{
    public class AssetBundlesRepository : IAssetsRepository
    {
        /// <summary>
        /// Bundles in the order they finished loading. Lookups that search every bundle return the
        /// first match in this order.
        /// </summary>
        private List<AssetBundle> assetBundles = new List<AssetBundle>();

        [Inject] public ICoroutineRunner CoroutineRunner { get; set; }

        public IEnumerator LoadByURL(string bundleURL)
        {
            using (var www = new WWW(bundleURL))
            {
                yield return www;
                // Throwing inside the iterator passes the error to whatever advances this
                // coroutine, and the bundle is not added.
                if (www.error != null)
                    throw new Exception("WWW download had an error:" + www.error);
                AssetBundle bundle = www.assetBundle;
                if (bundle != null)
                {
                    assetBundles.Add(bundle);
                    // Every asset of the bundle is loaded right after the download, before any
                    // lookup asks for it.
                    bundle.LoadAllAssets();               
                }
            }
        }

        public IEnumerator LoadByURL(string bundleURL, int version)
        {
            // LoadFromCacheOrDownload needs Unity's cache to be ready, so this waits one frame at
            // a time until it is.
            while (!Caching.ready)
                yield return null;
            // The version number selects the cached copy of this URL. A different number makes
            // Unity download again.
            using (var www = WWW.LoadFromCacheOrDownload(bundleURL, version))
            {
                yield return www;
                if (www.error != null)
                {
                    // Unlike the unversioned overload, an error here is only logged, and the
                    // coroutine ends normally without adding a bundle.
                    Debug.Log("WWW download had an error: " + www.error);
                }
                else
                {
                    AssetBundle bundle = www.assetBundle;
                    if (bundle != null)
                    {
                        assetBundles.Add(bundle);
                        bundle.LoadAllAssets();
                    }
                }
            }
        }

        public T GetByName<T>(string name) where T : UnityEngine.Object
        {
            // For example "Cues/red.prefab" becomes "red", the form passed to LoadAsset below.
            name = Path.GetFileNameWithoutExtension(name);

            foreach (var assetBundle in assetBundles)
            {
                var asset = assetBundle.LoadAsset<T>(name);
                if (asset != null)
                {
                    return asset;
                }
                else {
                    // When the direct load misses, all assets of type T are loaded and compared by
                    // object name.
                    var assets = assetBundle.LoadAllAssets<T>();
                    foreach (var a in assets)
                    {
                        if (a.name == name && (a is T))
                        {
                            return a;
                        }
                    }
                }
            }

            return null;
        }

        public T GetByName<T>(string name, string bundleName) where T : UnityEngine.Object
        {
            name = Path.GetFileNameWithoutExtension(name);
            // Only the first bundle whose name equals bundleName is searched. If no bundle has
            // that name, the result is null.
            var foundBundle = assetBundles.FirstOrDefault(x => x.name == bundleName);

            if (foundBundle != null)
            {
                var asset = foundBundle.LoadAsset<T>(name);
                if (asset != null)
                {
                    return asset;
                }
                else {
                    var assets = foundBundle.LoadAllAssets<T>();
                    foreach (var a in assets)
                    {
                        if (a.name == name && (a is T))
                        {
                            return a;
                        }
                    }
                }
            }
            return null;
        }

        public bool AssetExists(string name)
        {
            foreach (var assetBundle in assetBundles)
            {
                // The name is checked as given, without the directory and extension stripping that
                // the lookups do.
                if (assetBundle.Contains(name))
                    return true;
            }
            return false;
        }

        public void GetByNameAsync<T>(string name, Action<T> successCallback, Action failureCallback) where T : UnityEngine.Object
        {
            name = Path.GetFileNameWithoutExtension(name);
            // The name is stripped as in GetByName. Results arrive only through the callbacks
            // passed to LoadCoroutine.
            CoroutineRunner.StartCoroutine(LoadCoroutine(name, successCallback, failureCallback));
		}

        /// <summary>
        /// successCallback can fire more than once: once for each bundle that has the name, by its
        /// direct load, or else by each name match among all the bundle's assets. failureCallback
        /// runs only when nothing matched.
        /// </summary>
        private IEnumerator LoadCoroutine<T>(string name, Action<T> successCallback, Action failureCallback) where T : UnityEngine.Object
        {

            var succeded = false;
            foreach (var assetBundle in assetBundles)
            {
                // Contains is checked first, so nothing is loaded from bundles that lack the name.
                if (assetBundle.Contains(name))
                {
                    var assetCall = assetBundle.LoadAssetAsync<T>(name);
                    yield return assetCall;
                    if (assetCall.asset is T) {
                        successCallback((T)assetCall.asset);
                        succeded = true;
                        // A direct hit skips the scan of this bundle, but the loop still goes on
                        // to the remaining bundles.
                        continue;
                    }

                    var remainingAssets = assetBundle.LoadAllAssetsAsync<T>();
                    yield return remainingAssets;

                    foreach(var a in remainingAssets.allAssets)
                    {
                        if(a.name == name && a is T)
                        {
                            successCallback((T)a);
                            succeded = true; 
                        }
                    }
                }
            }

            if (!succeded)
                failureCallback();
            
        }
    }
}
