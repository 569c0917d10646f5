using UnityEngine;
namespace DigitalRuby.PyroParticles
{
    /// <summary>
    /// Meteor swarm collison delegate
    /// </summary>
    /// <param name="script">Script</param>
    /// <param name="meteor">Meteor that struck</param>
    public delegate void MeteorSwarmCollisionDelegate(MeteorSwarmScript script, GameObject meteor);
}
