/*
 * Scene marker for a hole. It exposes its required circle collider and stores the serialized ID
 * that EditorTableDescription assigns before serialization.
 */
using UnityEngine;
using Assets.Scripts.ActionPool.Helpers;

namespace ActionPool.Editor
{
    [RequireComponent(typeof(CircleCollider2D))]
    public class EditorHole : MonoBehaviour, ISetID
    {
        [HideInInspector]
        [SerializeField]
        private uint SetID;
        public uint ID
        {
            get { return SetID; }
            set { SetID = value; }
        }

        public CircleCollider2D GetCollider()
        {
            return GetComponent<CircleCollider2D>();
        }

    }
}
