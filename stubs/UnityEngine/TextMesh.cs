// Stand-in for UnityEngine's TextMesh (Unity engine, not available here): 3D text; the text is kept, not drawn.
namespace UnityEngine
{
	public class TextMesh : Component
	{
		public string text { get; set; } = "";
	}
}
