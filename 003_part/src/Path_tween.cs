/*
 * Moves targetObj along Transform waypoints with iTween.MoveTo, using linear easing and no turning
 * to face the path. The move can be driven by speed, by a total time, or along a custom path fixed
 * at one second. The last variant can also destroy this object two seconds after arriving. Gizmos
 * draw the path in the editor.
 */
using UnityEngine;
using System.Collections;

public class Path_tween : MonoBehaviour
{
		public float speed = 1;
		public Transform[] paths;
		public GameObject targetObj;

		void OnDrawGizmos ()
		{
				iTween.DrawLine (paths, Color.yellow);
				iTween.DrawPath (paths, Color.red);

		}

		public void startPath ()
		{
				Hashtable hash = new Hashtable ();
				hash.Add ("path", paths);
				hash.Add ("easeType", iTween.EaseType.linear);
				hash.Add ("speed", speed);
				hash.Add ("movetopath", false);
				hash.Add ("orienttopath", false);
				iTween.MoveTo (targetObj, hash);
		}
		
		public void startPathDuration (float time)
		{
				Hashtable hash = new Hashtable ();
				hash.Add ("path", paths);
				hash.Add ("easeType", iTween.EaseType.linear);
				hash.Add ("time", time);
				hash.Add ("movetopath", false);
				hash.Add ("orienttopath", false);
				iTween.MoveTo (targetObj, hash);
		}

		public void startCustomPath (Transform[] path_custom)
		{
				Hashtable hash = new Hashtable ();
				hash.Add ("path", path_custom);
				hash.Add ("easeType", iTween.EaseType.linear);
				// Fixed at one second whatever the path length, so longer paths move faster.
				hash.Add ("time", 1);
				hash.Add ("movetopath", false);
				hash.Add ("loopType", "none");
				hash.Add ("orienttopath", false);
				iTween.MoveTo (targetObj, hash);
		}

		public void StartCustomPathWithFun (Transform[] path_custom, bool is_Disappeared = false)
		{
				Hashtable hash = new Hashtable ();
				hash.Add ("path", path_custom);
				hash.Add ("easeType", iTween.EaseType.linear);
				hash.Add ("time", 1);
				hash.Add ("movetopath", false);
				hash.Add ("loopType", "none");
				hash.Add ("orienttopath", false);
				// iTween calls destroyObj by name on oncompletetarget, passing is_Disappeared, so
				// renaming that method silently breaks the callback.
				hash.Add ("oncomplete", "destroyObj");
				hash.Add ("oncompleteparams", is_Disappeared);
				hash.Add ("oncompletetarget", this.gameObject);
				iTween.MoveTo (targetObj, hash);
		}

		void destroyObj (bool isDisappeared)
		{
				if (isDisappeared) {
						StartCoroutine (destroyObjDelay (2f));

				}
		}

		IEnumerator destroyObjDelay (float time)
		{
				yield return new WaitForSeconds (time);
				// Destroys this component's GameObject, which is targetObj only if both are the
				// same object.
				Destroy (this.gameObject);
		}

}
