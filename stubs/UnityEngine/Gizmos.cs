// Stand-in for UnityEngine's Gizmos (Unity engine, not available here): editor scene-view drawing; nothing is drawn.
namespace UnityEngine
{
	public static class Gizmos
	{
		public static void DrawIcon(Vector3 center, string name) { }
	}
}
