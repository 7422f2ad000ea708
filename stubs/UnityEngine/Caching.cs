// Stand-in for UnityEngine's Caching (Unity engine, not available here): the cache of downloaded asset
// bundles. With no network nothing was ever downloaded, so nothing is cached.
namespace UnityEngine
{
	public static class Caching
	{
		public static bool IsVersionCached(string url, int version) => false;
		public static bool CleanCache() => true;
	}
}
