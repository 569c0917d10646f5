/*
 * Scene marker for a surface area shaped by a polygon collider. It has a friction value set in the
 * inspector (0.0008 by default) and a hidden serialized ID that EditorTableDescription assigns
 * before serialization.
 */
using UnityEngine;
using Assets.Scripts.ActionPool.Helpers;

namespace ActionPool.Editor
{
    [RequireComponent(typeof(PolygonCollider2D))]
    public class EditorSurface : MonoBehaviour, ISetID
    {
        [HideInInspector]
        [SerializeField]
        private uint SetID;

        [SerializeField]
        private float Friction = 0.0008f;

        public uint ID
        {
            get { return SetID; }
            set { SetID = value; }
        }

        public PolygonCollider2D GetCollider()
        {
            return GetComponent<PolygonCollider2D>();
        }

        public float GetFriction()
        {
            return Friction;
        }

    }
}
