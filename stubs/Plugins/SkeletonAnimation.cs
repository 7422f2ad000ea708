// Stand-in for Spine's SkeletonAnimation (Spine runtime for Unity, outside code, not available
// here): nothing is drawn; it keeps how far its animation has played. Update advances the play
// position by the frame time times timeScale (0 holds it still), Reset starts it over.
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonAnimation : MonoBehaviour
	{
		public float timeScale = 1f;

		float playedTime;

		public void Reset()
		{
			playedTime = 0f;
		}

		void Update()
		{
			playedTime += Time.deltaTime * timeScale;
		}
	}
}
