using System.Collections;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
    /// <summary>
    /// Creates the app-wide service objects (the sound system, the global pool) and fills the
    /// global pool: first its pools, then their objects.
    /// </summary>
    public class CreateGlobalServicesPreloaderTask : InstantiatePrefabPreloaderTask
    {
        protected override string PrefabPath
        {
            get { return ResourcePath.APPLICATION + "GlobalServices"; }
        }

        protected override IEnumerator OnInstantiated(GameObject instance)
        {
            var poolGlobal = instance.GetComponentInChildren<PoolGlobal>();
            yield return CoroutineRunner.StartCoroutine(poolGlobal.PreCreatePool());
            yield return CoroutineRunner.StartCoroutine(poolGlobal.PrecreateObjectsFromPool());
        }
    }
}
