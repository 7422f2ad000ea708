// The game's own namespace ModuleCommLib: ShoesUI and CUPayMonthlyUI name it in their using lines. The types
// they use from it are declared in the global namespace, so it holds none of its own.
namespace ModuleCommLib
{
}
