// Stand-in for UnityEngine's SystemInfo (Unity engine, not available here): a fixed phone description.
namespace UnityEngine
{
	public static class SystemInfo
	{
		// Megabytes of RAM: a mid-range phone, above the scripts' 512 MB low-memory branch.
		public static int systemMemorySize => 2048;
		public static string deviceUniqueIdentifier => "00000000000000000000000000000000";
		public static string deviceModel => "Android Phone";
	}
}
