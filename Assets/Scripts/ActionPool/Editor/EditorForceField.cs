/*
 * Scene marker for a circular force field. It exposes its circle collider, a strength (0.0008 by
 * default) and an inactivity radius (0.080 by default), plus a serialized ID that
 * EditorTableDescription assigns before serialization.
 */
using UnityEngine;
using Assets.Scripts.ActionPool.Helpers;

namespace ActionPool.Editor
{
    [RequireComponent(typeof(CircleCollider2D))]
    public class EditorForceField : MonoBehaviour, ISetID
    {
        [HideInInspector]
        [SerializeField]
        private uint SetID;

        [SerializeField]
        private float InactivityRadius = 0.080f;

        [SerializeField]
        private float Strength = 0.0008f;

        public uint ID
        {
            get { return SetID; }
            set { SetID = value; }
        }

        public CircleCollider2D GetCollider()
        {
            return GetComponent<CircleCollider2D>();
        }

        public float GetStrength()
        {
            return Strength;
        }

        public float GetInactivityRadius()
        {
            return InactivityRadius;
        }
    }
}
