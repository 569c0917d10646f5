/*
 * Registry that maps each prefab to its own Pool, cloned from basePoolPrefab and parented under
 * this object. GetPool creates pools on demand with a pre-create count of 0. The two coroutines
 * are meant to run in order: PreCreatePool builds the pools listed in poolDefinitions, then
 * PrecreateObjectsFromPool fills every mapped pool in turn.
 */
using UnityEngine;
using System.Collections.Generic;
using strange.extensions.injector.api;
using System.Collections;

namespace Assets.Scripts.Common.Helpers {
    public class PoolGlobal : StrangeBehaviour, IBindable {

        [Inject]
        public IInjector Injector { get; set; }

        public GameObject basePoolPrefab;

        public PoolGlobalDefinition[] poolDefinitions;

        /// <summary>
        /// Keyed by the prefab object itself, not its name.
        /// </summary>
        private Dictionary<GameObject, Pool> PoolMapping = new Dictionary<GameObject, Pool>();

        public Pool GetPool(GameObject prefab) {
            if (!PoolMapping.ContainsKey(prefab)) {
                // On-demand pools get baseCount 0, so PrecreateObjectsFromPool adds nothing to
                // them.
                CreatePool(prefab, 0);
            }

            return PoolMapping[prefab];
        }

        public IEnumerator PreCreatePool() {
            foreach (var poolDefinition in poolDefinitions) {
                CreatePool(poolDefinition.prefab, poolDefinition.numberToPrespawn);

                yield return null;
            }
        }

        public IEnumerator PrecreateObjectsFromPool() {
            foreach (var pool in PoolMapping) {
                // Waits until one pool has finished filling before starting the next. GetPool must
                // not add a pool while this runs, because changing the dictionary breaks the
                // enumeration.
                yield return StartCoroutine(pool.Value.CreateCoRoutine());

                yield return null;
            }
        }

        /// <summary>
        /// Calling this again for the same prefab replaces the mapping. The earlier pool object
        /// stays in the hierarchy.
        /// </summary>
        private void CreatePool(GameObject prefab, int count) {
            if (prefab != null) {
                GameObject poolObject = GameObjectHelper.InstantiateWithSubPrefabs(this.basePoolPrefab, Injector);

                poolObject.transform.parent = transform;

                poolObject.name = prefab.name + "Pool";

                Pool pool = poolObject.GetComponentInChildren<Pool>();
                pool.Injector = Injector;
                pool.prefab = prefab;
                pool.baseCount = count;

                PoolMapping[prefab] = pool;
            }
        }
    }
}
