// Stand-in for UnityEngine's Space (Unity engine, not available here): world or local axes.
namespace UnityEngine
{
	public enum Space
	{
		World = 0,
		Self = 1,
	}
}
