/*
 * Singleton poller that reports whether a finger or the mouse is sliding. At most every 0.1
 * seconds it compares the first touch or mouse position with the previous sample.
 */
using UnityEngine;

public class FingerSlide {

		private static FingerSlide instance;
		public static FingerSlide Instance {
				get {
						if (instance == null) {
								instance = new FingerSlide ();
						}
						return instance;
				}
		}

		private bool isTouched = false;//是否触碰
		private bool isPreTouched = false;
		private Vector2 prePosition;
		private float dis = 0;

		private float checkTimeDelay = 0.1f;
		private float nextCheckTime = 0;
		bool isCheckSlide = true;

		//触摸
		public bool judgeFingerSlide ()
		{
				if (!isCheckSlide)
						return false;
				// Adds up frame time and returns false until 0.1 seconds have passed, then starts
				// counting again.
				nextCheckTime += Time.deltaTime;
				if (nextCheckTime < checkTimeDelay) {
						return false;
				}
				nextCheckTime = 0;
				Vector2 pos = Vector2.zero;

				if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
						if (Input.touchCount > 0) {

								pos = Input.GetTouch (0).position;

						} else {
								isTouched = false;
						}
				} else {
						if (Input.GetMouseButton (0)) {
								pos = Input.mousePosition;
						} else {
								isTouched = false;
						}
				}
				// With no contact, pos stays Vector2.zero, so the distance is measured to the
				// origin. For example, moving from (0,0) to (8,8) gives about 11.3, which is over
				// 10 and counts as a slide.
				dis = Vector2.Distance (pos, prePosition);
				prePosition = pos;
				if (dis > 10) {
						isTouched = true;
				} else {
						isTouched = false;
				}
				return isTouched;
		}
}
