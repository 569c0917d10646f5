/*
 * One entry in PoolGlobal.poolDefinitions: the prefab, and the count given to its pool as
 * baseCount.
 */
using System;
using UnityEngine;

namespace Assets.Scripts.Common.Helpers {
    [Serializable]
    public class PoolGlobalDefinition {
        public GameObject prefab;

        public int numberToPrespawn;
    }
}
