/*
 * Loads assets from Unity's Resources folder, asynchronously with at most four loads in flight.
 * LoadAsync caches each ResourceRequest by path and queues callbacks per path until that request
 * finishes. While all slots are busy, it defers whole requests. StartLoadingAsync hands the asset
 * to every waiting callback and then replays deferred requests. A table of contents read from a
 * "toc" text asset answers AssetExists without loading anything.
 */
using Assets.Scripts.Common.Helpers;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Billiards.App.Services.Assets
{
    public class ResourcesRepository : IAssetsRepository
    {
        private uint MaxSimultaneousLoadings = 4;
        /// <summary>
        /// Loads in flight. Only StartLoadingAsync raises and lowers this count.
        /// </summary>
        private uint LoadingsCount;

        private Queue<Action> resourceRequestQueue = new Queue<Action>();
        /// <summary>
        /// Entries are never removed, so LoadAsync requests each path from Resources at most once.
        /// </summary>
        private Dictionary<string, ResourceRequest> resourceCache = new Dictionary<string, ResourceRequest>();
        private Dictionary<string, Queue<Action<UnityEngine.Object>>> pendingOnLoadedActions = new Dictionary<string, Queue<Action<UnityEngine.Object>>>();
        private HashSet<string> toc;

        [Inject] public ICoroutineRunner CoroutineRunner { get; set; }

        [PostConstruct]
        public void Init()
        {
            try
            {
                // If the toc asset is missing, reading its text throws. The catch logs a warning
                // and toc stays null, so AssetExists returns false for every name.
                var tocContent = Resources.Load<TextAsset>("toc").text ?? string.Empty;
                toc = new HashSet<string>(tocContent.Split(new[] {"\r\n", "\n"}, StringSplitOptions.None));
            }
            catch (Exception e)
            {
                Debug.LogWarning(string.Format("Cannot parse resource table of contents: {0}", e.Message));
            }
        }

        private void LoadAsync<T>(string path, Action<UnityEngine.Object> onResourceLoaded, T defaultResource = null)
            where T : UnityEngine.Object
        {
            // Load from cache
            if (resourceCache.ContainsKey(path))
            {
                var resourceRequest = resourceCache[path];
                // A request that is still running falls through to the pending-callback queue
                // below instead of starting a second load.
                if (resourceRequest.isDone)
                {
                    var obj = (resourceRequest.asset as T) ?? defaultResource;
                    onResourceLoaded(obj);

                    return;
                }
            }
            else if (LoadingsCount < MaxSimultaneousLoadings)
            {
                // Starts the load. The callback is queued below, and StartLoadingAsync reads that
                // queue only after the request has yielded.
                CoroutineRunner.StartCoroutine(StartLoadingAsync(path, defaultResource));
            }
            else
            {
                // With all four slots busy, the whole call is deferred. When it is replayed, it
                // checks the cache and the slots again.
                resourceRequestQueue.Enqueue(() => LoadAsync(path, onResourceLoaded, defaultResource));
                return;
            }

            Queue<Action<UnityEngine.Object>> actionQueue = null;
            if (!pendingOnLoadedActions.ContainsKey(path))
            {
                var q = new Queue<Action<UnityEngine.Object>>();
                pendingOnLoadedActions[path] = q;
                actionQueue = q;
            }
            // One queue per path collects every callback waiting on that load.
            actionQueue = actionQueue ?? pendingOnLoadedActions[path];
            actionQueue.Enqueue(onResourceLoaded);
        }

        private IEnumerator StartLoadingAsync<T>(string path, T defaultResource = null) where T : UnityEngine.Object
        {
            LoadingsCount++;
            var resourceRequest = Resources.LoadAsync<T>(path);
            resourceCache.Add(path, resourceRequest);
            yield return resourceRequest;
            LoadingsCount--;

            // A failed load, or an asset of another type, gives null, so callbacks receive
            // defaultResource instead.
            var asset = (resourceRequest.asset as T) ?? defaultResource;

            var actionQueue = pendingOnLoadedActions[path];
            while (actionQueue.Count > 0)
            {
                // A throwing callback is logged and skipped, so the rest still receive the asset.
                try
                {
                    actionQueue.Dequeue()(asset);
                }
                catch (Exception e)
                {
                    Debug.LogWarning(e.Message);
                }
            }

            // Each finished load replays queued requests while a loading slot is free.
            while (LoadingsCount < MaxSimultaneousLoadings && resourceRequestQueue.Count > 0)
            {
                resourceRequestQueue.Dequeue()();
            }
        }

        public bool AssetExists(string name)
        {
            // Table entries must use backslashes: "Cues/red" is looked up as "Cues\red".
            name = name.Replace('/', '\\');
            return toc != null && toc.Contains(name);
        }

        public T GetByName<T>(string name) where T : UnityEngine.Object
        {
            if (resourceCache.ContainsKey(name))
            {
                var resourceRequest = resourceCache[name];
                // A cached request still in flight, or one holding another type, gives null rather
                // than waiting.
                if (resourceRequest.isDone && resourceRequest.asset is T)
                    return (T) resourceRequest.asset;
                return null;
            }
            // Synchronous loads are not added to the cache.
            return Resources.Load<T>(name);
        }

        public T GetByName<T>(string name, string bundleName) where T : UnityEngine.Object
        {
            // bundleName is ignored, and the lookup goes by path alone.
            return this.GetByName<T>(name);
        }

        public void GetByNameAsync<T>(string name, Action<T> successCallback, Action failureCallback) where T : UnityEngine.Object
        {
            LoadAsync<T>(name, x => { successCallback((T)x); });
        }
    }
}
