/*
 * Plays Idle on enable and every half second makes the collider a trigger while the player is
 * invincible; polling stops on disable.
 */
using UnityEngine;

public class JiaziControl : MonoBehaviour {
	void OnEnable()
	{
		animation.Play ("Idle");
		InvokeRepeating("CheckPlayerState", 0.5f, 0.5f);
	}
	void CheckPlayerState () {
		if (PlayerControl.self.invincible)
			collider.isTrigger = true;
		else
			collider.isTrigger = false;
	}
	void OnDisable () {
		CancelInvoke("CheckPlayerState");
	}
}
