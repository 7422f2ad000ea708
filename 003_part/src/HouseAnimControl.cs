/*
 * Loops the object's idle animations, choosing Eat1 with a 30 in 100 chance or Eat2 otherwise, and
 * waiting each clip's length before choosing again.
 */
using UnityEngine;
using System.Collections;

public class HouseAnimControl : MonoBehaviour {
	
	private bool isPlayAnim = false;
	
	void Start () {
	
	}
	
	void Update () {
		// The flag is set before the coroutine starts, so Update never starts a second loop while
		// one clip is playing.
		if (!isPlayAnim)
		{
			isPlayAnim = true;
			StartCoroutine("PlayAnim");
		}
	}
	
	IEnumerator PlayAnim()
	{
		// Random.Range(0, 100) returns 0 to 99, so values 0 to 29 pick Eat1, which is 30 of 100.
		if(Random.Range(0, 100) < 30)
		{
			animation.Play("Eat1");
			yield return new WaitForSeconds(animation["Eat1"].length);
			isPlayAnim = false;
		}
		else
		{
			animation.Play("Eat2");
			yield return new WaitForSeconds(animation["Eat2"].length);
			isPlayAnim = false;
		}
	}
}
