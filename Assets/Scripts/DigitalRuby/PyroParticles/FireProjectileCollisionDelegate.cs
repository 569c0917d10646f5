using UnityEngine;
namespace DigitalRuby.PyroParticles
{
    /// <summary>
    /// Fire projectile collison delegate
    /// </summary>
    /// <param name="script">Script executing cast</param>
    /// <param name="pos">Collision position</param>
    public delegate void FireProjectileCollisionDelegate(FireProjectileScript script, Vector3 pos);
}
