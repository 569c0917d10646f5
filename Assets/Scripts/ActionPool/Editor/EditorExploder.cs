/*
 * Scene marker for an exploder. It has its own collider, a separate circle collider whose radius
 * sets the explosion radius, an explosion strength and a required EditorHealth, plus an ID
 * assigned before serialization.
 */
using UnityEngine;
using Assets.Scripts.ActionPool.Helpers;

namespace ActionPool.Editor
{
    [RequireComponent(typeof(Collider2D))]
    [RequireComponent(typeof(EditorHealth))]
    public class EditorExploder : MonoBehaviour, ISetID
    {
        [SerializeField]
        private CircleCollider2D ExplosionRadius;

        [SerializeField]
        private float ExplosionStrength;

        [HideInInspector]
        [SerializeField]
        private uint SetID;

        public uint ID
        {
            get { return SetID; }
            set { SetID = value; }
        }

        public Collider2D GetCollider()
        {
            return GetComponent<Collider2D>();
        }

        /// <summary>
        /// Reads the radius of the referenced ExplosionRadius collider, not of this object's own
        /// collider. That reference must be assigned in the inspector.
        /// </summary>
        public float GetExplosionRadius()
        {
            return ExplosionRadius.radius;
        }

        public float GetExplosionStrength()
        {
            return ExplosionStrength;
        }

        public EditorHealth GetEditorHealth()
        {
            return GetComponent<EditorHealth>();
        }
    }
}
