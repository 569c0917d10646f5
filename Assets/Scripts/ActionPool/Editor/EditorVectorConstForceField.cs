/*
 * Scene marker for a force field with a fixed direction. It exposes its collider and a strength
 * (0.0008 by default), and stores an ID assigned before serialization.
 */
using UnityEngine;
using Assets.Scripts.ActionPool.Helpers;

namespace ActionPool.Editor
{
    [RequireComponent(typeof(Collider2D))]
    public class EditorVectorConstForceField : MonoBehaviour, ISetID
    {
        [HideInInspector]
        [SerializeField]
        private uint SetID;

        [SerializeField]
        private float Strength = 0.0008f;

        public uint ID
        {
            get { return SetID; }
            set { SetID = value; }
        }

        public Collider2D GetCollider()
        {
            return GetComponent<Collider2D>();
        }

        public float GetStrength()
        {
            return Strength;
        }

        public Vector2 GetVector()
        {
            // The direction is the object's up axis in world space with z dropped, so rotating the
            // object in the editor changes it.
            return new Vector2(transform.up.x, transform.up.y);
        }
    }
}
