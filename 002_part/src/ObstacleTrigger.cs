/*
 * Each frame the collider becomes a trigger while the player is invincible and is solid otherwise.
 */
using UnityEngine;

public class ObstacleTrigger : MonoBehaviour {
	void Update () {
		if(PlayerControl.self.invincible)
			collider.isTrigger = true;
		else
			collider.isTrigger = false;
	}
	
}
