// Stand-in for UnityEngine's GUISkin, GUIStyle and TextAnchor (Unity engine, not available here):
// style values are kept, nothing is drawn.
namespace UnityEngine
{
	public class GUISkin : Object
	{
		public GUIStyle GetStyle(string styleName) => new GUIStyle { name = styleName };
	}

	public class GUIStyle
	{
		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			fontSize = other.fontSize;
			alignment = other.alignment;
		}

		public string name { get; set; } = "";
		public int fontSize { get; set; }
		public TextAnchor alignment { get; set; }
	}

	public enum TextAnchor
	{
		UpperLeft = 0,
		MiddleCenter = 4,
	}
}
