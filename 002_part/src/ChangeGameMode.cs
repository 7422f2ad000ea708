/*
 * When an object tagged Player enters, sets the global game mode to mode and clears the role's
 * local rotation.
 */
using UnityEngine;

public class ChangeGameMode : MonoBehaviour {
	public GameMode mode;
	void OnTriggerEnter (Collider other) {
		if (other.tag == "Player") {
			Debug.LogError("ChangeGameMode:"+mode);
			Master.gameMode = mode;
			PlayerControl.self.role.transform.localRotation = Quaternion.Euler(0,0,0);
		}
	}
}
