/*
 * Initializer that takes a spawned object and assigns it to Content.Content on the referenced
 * GetContent.
 */
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.Common.Helpers
{
    class ChangeReferenceAfterCreatePrefab : MonoBehaviour, IInitializer
    {
        [SerializeField]
        private GetContent Content;

        public int InitializeOrder { get; set; }

        public void Initialize(GameObject spawnedObject)
        {
            Content.Content = spawnedObject;
        }
    }
}
