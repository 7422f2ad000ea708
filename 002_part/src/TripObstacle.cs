/*
 * When an object tagged Player enters the trigger, asks the player control to trip.
 */
using UnityEngine;

public class TripObstacle : MonoBehaviour {
	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			PlayerControl.self.TripByObstacle();
		}
	}
}
