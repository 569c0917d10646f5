using UnityEngine;

namespace DigitalRuby.PyroParticles
{
    public interface ICollisionHandler
    {
        /// <summary>
        /// Takes a 3D Collision, so it serves 3D physics, not Collision2D.
        /// </summary>
        void HandleCollision(GameObject obj, Collision c);
    }
}
