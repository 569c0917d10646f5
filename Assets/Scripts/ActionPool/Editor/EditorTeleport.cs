/*
 * Scene marker for a teleport. It has a collider, a required EditorCooldown, an exit transform
 * whose world position is returned as a 2D point, and an ID assigned before serialization.
 */
using UnityEngine;
using Assets.Scripts.ActionPool.Helpers;

namespace ActionPool.Editor
{
    [RequireComponent(typeof(Collider2D))]
    [RequireComponent(typeof(EditorCooldown))]
    public class EditorTeleport : MonoBehaviour, ISetID
    {
        [SerializeField]
        private Transform TeleportExit;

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

        public Vector2 GetTeleportExit()
        {
            // The implicit Vector3-to-Vector2 conversion drops the exit's z coordinate.
            return TeleportExit.position;
        }

        public EditorCooldown GetEditorCooldown()
        {
            return GetComponent<EditorCooldown>();
        }
    }
}
