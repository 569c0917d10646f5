// The game's scripts name this namespace in a using and call nothing from it.
namespace Modules.Configuration
{
}
