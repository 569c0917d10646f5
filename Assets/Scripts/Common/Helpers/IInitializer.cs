using UnityEngine;

namespace Assets.Scripts.Common.Helpers
{
    public interface IInitializer
    {
        /// <summary>
        /// InitializeOrder is an int order key; callers decide the sort direction.
        /// </summary>
        int InitializeOrder { get; }

        void Initialize( GameObject spawnedObject );
    }
}
