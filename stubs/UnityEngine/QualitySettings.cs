// Stand-in for UnityEngine's QualitySettings (Unity engine, not available here): keeps the chosen level.
namespace UnityEngine
{
	public static class QualitySettings
	{
		static int level;

		public static int GetQualityLevel() => level;
		public static void SetQualityLevel(int index) => level = index;
	}
}
