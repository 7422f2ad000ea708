/*
 * Plays the flyer's animations: Fly is replayed each frame while canPlayFly is set. A turn
 * cross-fades into FlyLeft or FlyRight and holds the flag off for the clip's remaining time.
 * PlayFallOff clears the flag and plays FallOff from the start at double speed.
 */
using UnityEngine;
using System.Collections;

public class FlyerControl : MonoBehaviour {

	private bool canPlayFly = true;
	private bool isFallOff = false; 
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(canPlayFly){
			animation.Play("Fly");
		}
		
	}
	
	public void PlayFly()
	{
		if(canPlayFly){
		}		
	}
	
	void TurnLeft()
	{
		if(animation["FlyLeft"] != null)
		{
			// Stopping the earlier run first keeps it from re-enabling Fly before the new turn
			// ends.
			StopCoroutine("FlyLeft");
			StartCoroutine("FlyLeft");
		}
	}
	
	IEnumerator FlyLeft()
	{
		canPlayFly = false;
		animation.CrossFade("FlyLeft");
		yield return new WaitForSeconds(animation["FlyLeft"].length - animation["FlyLeft"].time);
		canPlayFly = true;
	}
	
	void TurnRight()
	{
		if(animation["FlyRight"] != null)
		{
			StopCoroutine("FlyRight");
			StartCoroutine("FlyRight");
		}
	}
	
	IEnumerator FlyRight()
	{
		canPlayFly = false;
		animation.CrossFade("FlyRight");
		yield return new WaitForSeconds(animation["FlyRight"].length - animation["FlyRight"].time);
		canPlayFly = true;
	}
	
	public void PlayFallOff()
	{
		canPlayFly = false;
		animation["FallOff"].time = 0;
		animation["FallOff"].speed = 2;
		animation.Play("FallOff");
	}
}
