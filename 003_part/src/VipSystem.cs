// The game's own namespace VipSystem: VipImpl name it in their using lines. The types
// they use from it are declared in the global namespace, so it holds none of its own.
namespace VipSystem
{
}
