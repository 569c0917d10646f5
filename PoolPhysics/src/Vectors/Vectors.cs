// The game's scripts name this namespace in a using and call nothing from it. An empty namespace is not
// seen from another assembly, so it holds one internal type.
namespace PoolPhysics.Vectors
{
	static class Vectors { }
}
