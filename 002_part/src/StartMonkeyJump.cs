/*
 * Launches the player into a high jump from this object's position on contact. A one-second
 * cooldown, held in isUsed and cleared by the doOverTime coroutine, blocks repeated triggers.
 */
using UnityEngine;
using System.Collections;

public class StartMonkeyJump : MonoBehaviour {

	public float gravity = 40f;
	public float upSpeed = 40f;
	private bool isUsed = false;
	
	void OnEnable(){
		PlayerControl.self.isStartMonkeyJump = false ;
		isUsed = false;
	}
	
	IEnumerator doOverTime()
	{
		isUsed = true;
		yield return new WaitForSeconds(1);
		isUsed = false;
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player")
		{
			if(isUsed){
				return ;
			}
			// Stopping first ensures only one cooldown timer runs.
			StopAllCoroutines();
			StartCoroutine("doOverTime");
			PlayerControl.self.LockShift(0) ; 
			// Snaps the player onto this object so every launch starts from the same point.
			PlayerControl.self.transform.position = this.transform.position ;
			PlayerControl.self.StartHighJump(upSpeed,gravity);
			PlayerControl.self.isHighJump = false ;
			PlayerControl.self.isStartMonkeyJump = true ;
		}
	}
}
