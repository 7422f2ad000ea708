// Stand-in for UnityEngine's Texture (Unity engine, not available here): an image's size; no pixels are drawn.
namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}
}
