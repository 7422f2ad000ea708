// Stand-in for UnityEngine's SkinnedMeshRenderer (Unity engine, not available here): the renderer of an
// animated model.
namespace UnityEngine
{
	public class SkinnedMeshRenderer : Renderer
	{
	}
}
