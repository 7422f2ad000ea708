// Stand-in for UnityEngine's RenderTexture (Unity engine, not available here): a render target; nothing renders into it.
namespace UnityEngine
{
	public class RenderTexture : Texture
	{
	}
}
