// Stand-in for UnityEngine's AudioClip (Unity engine, not available here): a sound's name and length;
// there is no sound data.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		// Seconds; a placeholder clip (missing art) is one second long.
		public float length { get; internal set; } = 1f;
	}
}
