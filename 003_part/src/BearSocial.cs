// The game's own namespaces BearSocial and BearSocial.Share: QihooSDK names them in its using
// lines. The types it uses are declared in the global namespace, so they hold none of their own.
namespace BearSocial
{
}

namespace BearSocial.Share
{
}
