/*
 * As an initializer for a spawned object, points that object's IRunAnimation at the IAnimation
 * found on the object that Content exposes.
 */
using Assets.Scripts.Common.Animations;
using Assets.Scripts.Common.Helpers;
using UnityEngine;

namespace Assets.Scripts.ActionPool.Helpers.Animations
{
    public class ChangeReferenceRunAnimation : MonoBehaviour, IInitializer
    {
        [SerializeField] private GetContent Content;

        public int InitializeOrder { get; set; }

        public void Initialize(GameObject spawnedObject)
        {
            spawnedObject.GetComponent<IRunAnimation>().Animation = Content.Content.GetComponent<IAnimation>();
        }
    }
}
