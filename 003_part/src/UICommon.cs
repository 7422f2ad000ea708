// The game's own namespace UICommon: RoleLotteryUI name it in their using lines. The types
// they use from it are declared in the global namespace, so it holds none of its own.
namespace UICommon
{
}
