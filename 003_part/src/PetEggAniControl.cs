/*
 * Switches an egg model between its Idle1 and Idle2 animations after a short random wait. Objects
 * whose names start with "fen" first wait out the BreakEgg clip. ChangeAni plays Idle2 once when
 * Idle1 is running, queues Idle1 after it, and resets the timer.
 */
using System;
using UnityEngine;
using System.Collections;

public class PetEggAniControl : MonoBehaviour {
	
	public float[] waitTime = { 1.5f, 1.7f, 1.9f };
	
	float time = 0;
	
	// Use this for initializationd
	void Start () {
		StartCoroutine (AniOnce ());
	}

	IEnumerator AniOnce(){
		if(transform.name.Substring(0,3)=="fen"){
			yield return new WaitForSeconds(animation.GetClip("BreakEgg").length);
			ChangeAni();
		}
	}
	
	// Update is called once per frame
	void Update () {
		time+=Time.deltaTime;
		if (time > waitTime [UnityEngine.Random.Range (0, 3)]) {
			ChangeAni ();
		}
	}

	void ChangeAni(){
		if (animation.IsPlaying ("Idle1")) {
			animation.Play ("Idle2");
			animation.PlayQueued ("Idle1");
		}
		else{
			animation.Play("Idle1");
		}
		time=0;
	}
}
