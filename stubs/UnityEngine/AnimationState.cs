// Stand-in for UnityEngine's AnimationState (Unity engine, not available here): one clip's playback
// values inside an Animation.
namespace UnityEngine
{
	public class AnimationState
	{
		internal bool playing;

		internal AnimationState(string name, AnimationClip clip)
		{
			this.name = name;
			this.clip = clip;
		}

		public string name { get; }
		public AnimationClip clip { get; }
		public float length => clip.length;
		public float time { get; set; }
		public float speed { get; set; } = 1f;
		public WrapMode wrapMode { get; set; } = WrapMode.Default;

		// A state counts as true while it exists, as Unity's tracked references do.
		public static implicit operator bool(AnimationState state) => state != null;

		internal void Start()
		{
			time = 0f;
			playing = true;
		}

		// Once (and Default) stops at the end; Loop and PingPong keep playing.
		internal void Step(float dt)
		{
			time += dt * speed;
			bool once = wrapMode == WrapMode.Default || wrapMode == WrapMode.Once;
			if (once && (time >= length || time < 0f))
			{
				playing = false;
				time = 0f;
			}
		}
	}
}
