/*
 * When a power-up slot view is spawned, copies this object's inspector-set category id into the
 * first NewPowerUpView found in the spawned hierarchy.
 */
using UnityEngine;
using Assets.Scripts.Common.Helpers;

namespace Assets.Scripts.Billiards.Modules.Lobby
{
    class PowerUpSlotViewInitializer : StrangeBehaviour, IInitializer
    {
        [SerializeField] private int categoryId;

        /// <summary>
        /// This initializer reports an order of 1 to whatever runs IInitializer components.
        /// </summary>
        public int InitializeOrder { get { return (1); } }

        public void Initialize(GameObject spawnedObject)
        {
            var powerUpView = spawnedObject.GetComponentInChildren<NewPowerUpView>();
            // This assignment must happen before the view's Start, which subscribes to the slot at
            // this index.
            powerUpView.CategoryId = categoryId;
        }
    }
}
