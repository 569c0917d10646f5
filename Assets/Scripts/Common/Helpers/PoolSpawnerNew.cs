/*
 * Places one pooled instance of a prefab under this object when Apply is called, and returns it to
 * its pool when this object is destroyed. The instance comes from the injected PoolGlobal. It is
 * re-injected in the pool's deferred start callback, placed at the local origin with identity
 * rotation and unit scale, and then passed to each IInitializer on this object.
 */
using System;
using Assets.Scripts.Common.Helpers;
using UnityEngine;
using strange.extensions.injector.api;
using Object = UnityEngine.Object;

namespace Assets.Scripts.Common.Helpers
{
    public class PoolSpawnerNew : StrangeBehaviour, IBeforSpawner {
    
        [Inject]
        public IInjector Injector { get; set; }

        [Inject]
        public PoolGlobal GlobalPool { get; set; }
    
        [SerializeField] private GameObject prefabToInstantiate;

        public GameObject PrefabToInstantiate {
            set {
                prefabToInstantiate = value;
            }
        }
    
        private GameObject PooledObject;

        public void Apply() {
            if (prefabToInstantiate == null) {
                return;
            }
        
            var pool = GlobalPool.GetPool(prefabToInstantiate);

            // The reinjection delegate runs later, after the pool's zero-delay call, not before
            // the lines below.
            PooledObject = pool.GetPooledObject(delegate(GameObject x) {
                GameObjectHelper.Reinject(x, Injector);
            });

            // The false argument keeps local values rather than world position. The resets below
            // then clear whatever transform the previous user left on the reused object.
            PooledObject.transform.SetParent(this.transform, false);
            PooledObject.transform.localPosition = Vector3.zero;
            PooledObject.transform.localRotation = Quaternion.identity;
            PooledObject.transform.localScale = Vector3.one;

            GameObjectHelper.CloneRectTransform(prefabToInstantiate, PooledObject.gameObject);

            // Unlike PrefabSpawner, these initializers are not sorted by InitializeOrder; they run
            // in GetComponents order.
            IInitializer[] initializers = GetComponents<IInitializer>();
            foreach (IInitializer initializer in initializers) {
                initializer.Initialize(PooledObject);
            }
        }

        protected override void OnDestroy() {
            if (PooledObject != null) {
                // Uses the prefab field to find the pool. If the prefab has been changed since
                // Apply, the lookup goes to another pool.
                var pool = GlobalPool.GetPool(prefabToInstantiate);
                pool.ReturnPooledObject(PooledObject);
            }


            base.OnDestroy();
        }
    }
}
