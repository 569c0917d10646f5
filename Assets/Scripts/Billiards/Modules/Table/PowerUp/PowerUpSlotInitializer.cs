/*
 * Copies the serialized categoryId onto every IPowerUpCategory component found on a spawned object
 * and its children.
 */
using Assets.Scripts.ActionPool.PowerUp;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Billiards.Modules.Table.PowerUp
{
    internal class PowerUpSlotInitializer : StrangeBehaviour, IInitializer
    {
        public int InitializeOrder
        {
            get { return 1; }
        }

        [SerializeField]
        private int categoryId;

        public void Initialize(GameObject spawnedObject)
        {
            // GetComponentsInChildren also returns components on the spawned object itself, so a
            // component on the root gets the id too.
            var categories = spawnedObject.GetComponentsInChildren<IPowerUpCategory>();
            foreach (var category in categories)
            {
                category.CategoryId = categoryId;
            }
        }
    }
}
