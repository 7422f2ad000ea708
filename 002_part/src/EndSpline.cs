/*
 * When the player enters, copies this trigger's rotation to the player, turns spline control off
 * and moves the player to this position.
 */
using UnityEngine;

public class EndSpline : MonoBehaviour {
	
	void OnTriggerEnter(Collider other){
		if(other.tag == "Player"){
			PlayerControl.self.transform.rotation = transform.rotation;
			PlayerControl.self.SetSplineController(false);
			PlayerControl.self.AdjustPlayerPos(transform.position);
		}
	}
}
