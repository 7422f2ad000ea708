// Stand-in for UnityEngine's RenderSettings (Unity engine, not available here): scene fog values, kept.
namespace UnityEngine
{
	public static class RenderSettings
	{
		public static float fogStartDistance { get; set; }
		public static float fogEndDistance { get; set; } = 300f;
	}
}
