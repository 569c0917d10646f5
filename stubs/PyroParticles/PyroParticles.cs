// Stand-in for the PyroParticles effect scripts, for running the scripts outside the engine: the
// game's collision delegates name these types and call nothing on them.
namespace DigitalRuby.PyroParticles
{
	public class FireProjectileScript { }
	public class MeteorSwarmScript { }
}
