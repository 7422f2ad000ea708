// Stand-in for UnityEngine's ParticleSystem (Unity engine, not available here): records whether the
// effect plays; no particles are made. Play and Stop reach the child systems too, as in Unity.
namespace UnityEngine
{
	public class ParticleSystem : Component
	{
		bool playing;
		float startTime;

		// Seconds of one cycle; a new (placeholder) system lasts 5 s and loops, as in Unity.
		public float duration { get; internal set; } = 5f;
		internal bool loop = true;

		public bool isPlaying => playing && (loop || Time.time - startTime < duration);

		public void Play()
		{
			foreach (var ps in gameObject.GetComponentsInChildren<ParticleSystem>())
			{
				ps.playing = true;
				ps.startTime = Time.time;
			}
		}

		public void Stop()
		{
			foreach (var ps in gameObject.GetComponentsInChildren<ParticleSystem>())
				ps.playing = false;
		}
	}
}
