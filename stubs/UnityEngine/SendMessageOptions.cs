// Stand-in for UnityEngine's SendMessageOptions (Unity engine, not available here).
namespace UnityEngine
{
	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1,
	}
}
