/*
 * Scene component that exposes a ball's required circle collider, a mass set in the inspector
 * (0.170 unless changed) and a ball type for code reading the editor table.
 */
using UnityEngine;
using PoolPhysics.Balls;

namespace ActionPool.Editor
{
    [RequireComponent(typeof(CircleCollider2D))]
    public class EditorBall : MonoBehaviour
    {
        [SerializeField]
        private float Mass = 0.170f;

        public BallType BallType { get; set; }

        public CircleCollider2D GetCollider()
        {
            return GetComponent<CircleCollider2D>();
        }

        public float GetMass()
        {
            return Mass;
        }
    }
}
