// Stand-in for UnityEngine's Screen (Unity engine, not available here): a fixed 1280x720 landscape
// phone screen.
namespace UnityEngine
{
	public static class Screen
	{
		public static int width => 1280;
		public static int height => 720;

		// Seconds before the screen dims; kept as set.
		public static int sleepTimeout { get; set; } = -2;
	}
}
