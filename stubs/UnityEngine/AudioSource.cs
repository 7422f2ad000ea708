// Stand-in for UnityEngine's AudioSource (Unity engine, not available here): records what would play.
// A clip counts as playing until its length has passed (for ever when looping); nothing is heard.
namespace UnityEngine
{
	public class AudioSource : Behaviour
	{
		bool playing;
		float startTime;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }

		public bool isPlaying =>
			playing && clip != null && (loop || Time.time - startTime < clip.length);

		public void Play()
		{
			playing = true;
			startTime = Time.time;
		}

		public void Stop() => playing = false;
		public void Pause() => playing = false;

		// A one-shot sound overlays whatever plays; it is not tracked.
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
	}
}
