// Stand-in for UnityEngine's immediate-mode GUI and GUILayout (Unity engine, not available here):
// nothing is drawn and no button is ever pressed.
namespace UnityEngine
{
	public static class GUI
	{
		public static GUISkin skin { get; set; } = new GUISkin();
		public static Color color { get; set; } = Color.white;

		public static bool Button(Rect position, string text) => false;
		public static void Label(Rect position, string text) { }
		public static void DrawTexture(Rect position, Texture image) { }
	}

	public static class GUILayout
	{
		public static void Label(string text, params GUILayoutOption[] options) { }
		public static GUILayoutOption Width(float width) => new GUILayoutOption();
		public static Vector2 BeginScrollView(Vector2 scrollPosition, params GUILayoutOption[] options) => scrollPosition;
		public static void EndScrollView() { }
		public static void BeginHorizontal(params GUILayoutOption[] options) { }
		public static void EndHorizontal() { }
	}

	public sealed class GUILayoutOption { }
}
