// The game's own namespace NBear.ADS: SuperGiftGroup names it in its using lines. The types
// it uses from it are declared in the global namespace, so it holds none of its own.
namespace NBear.ADS
{
}
