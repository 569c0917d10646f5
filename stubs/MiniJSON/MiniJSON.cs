// Stand-in for the MiniJSON library, for running the scripts outside the engine: one file names it in
// a using and calls nothing. An empty namespace is not seen from another assembly, so it holds one
// internal type.
namespace MiniJSON
{
	static class Json { }
}
