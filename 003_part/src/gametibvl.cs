// The game's own namespace gametibvl: JewelImpl names it in a using line. The types it uses from it
// are declared in the global namespace, so it holds none of its own.
namespace gametibvl
{
}
