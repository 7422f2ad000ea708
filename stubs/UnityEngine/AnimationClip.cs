// Stand-in for UnityEngine's AnimationClip (Unity engine, not available here): a clip's name and
// length; there are no curves.
namespace UnityEngine
{
	public class AnimationClip : Object
	{
		// Seconds; a placeholder clip (missing art) is one second long.
		public float length { get; internal set; } = 1f;
	}
}
