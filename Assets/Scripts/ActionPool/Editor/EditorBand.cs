/*
 * Scene marker for a band. It exposes its collider and a restitution coefficient set in the
 * inspector (1.0 by default), and stores an ID that EditorTableDescription assigns before
 * serialization.
 */
using UnityEngine;
using Assets.Scripts.ActionPool.Helpers;

namespace ActionPool.Editor
{
    [RequireComponent(typeof(Collider2D))]
    public class EditorBand : MonoBehaviour, ISetID
    {
        /// <summary>
        /// The field is serialized but hidden, so the generated ID is saved with the scene without
        /// manual editing.
        /// </summary>
        [HideInInspector]
        [SerializeField]
        private uint SetID;

        [SerializeField]
        private float RestitutionCoeficient = 1.0f;

        public uint ID
        {
            get { return SetID; }
            set { SetID = value; }
        }

        public Collider2D GetCollider()
        {
            return GetComponent<Collider2D>();
        }

        public float GetRestitutionCoeficient()
        {
            return RestitutionCoeficient;
        }
    }
}
