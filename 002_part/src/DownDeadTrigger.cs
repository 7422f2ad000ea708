/*
 * Keeps the collider solid only while the player is jumping, and a trigger in every other state.
 */
using UnityEngine;

public class DownDeadTrigger : MonoBehaviour {

	void Start () {
	
	}
	void Update () {
		if(PlayerControl.self.playerState != PlayerState.jump){
			collider.isTrigger = true;
		}else{
			collider.isTrigger = false;
		}
	}
}
