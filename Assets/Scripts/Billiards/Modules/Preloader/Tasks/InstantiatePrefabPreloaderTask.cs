using System.Collections;
using Assets.Scripts.Common.Helpers;
using JetBrains.Annotations;
using strange.extensions.injector.api;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Preloader.Tasks
{
    /// <summary>
    /// Loads a prefab, creates it with its sub-prefabs injected and binds its IBindables, so the
    /// next tasks and the app can inject them.
    /// </summary>
    public abstract class InstantiatePrefabPreloaderTask : AbstractPrefabPreloaderTask
    {
        [Inject]
        [UsedImplicitly]
        public IInjector Injector { get; set; }

        protected abstract string PrefabPath { get; }

        protected override IEnumerator TaskCoroutine()
        {
            resourceRequest = Resources.LoadAsync<GameObject>(PrefabPath);
            yield return resourceRequest;

            var instance = GameObjectHelper.InstantiateWithSubPrefabs(Asset as GameObject, Injector);
            instance.transform.localPosition = Vector3.zero;
            GameObjectHelper.BindInstances(instance);

            yield return OnInstantiated(instance);
            yield return base.TaskCoroutine();
        }

        protected virtual IEnumerator OnInstantiated(GameObject instance)
        {
            yield break;
        }
    }
}
