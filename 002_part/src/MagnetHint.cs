/*
 * Shows the magnet hint when a collider tagged Player enters the trigger.
 */
using UnityEngine;

public class MagnetHint : MonoBehaviour {
	
	public void OnTriggerEnter (Collider other) {
		if(other.tag=="Player"){
			Debug.Log("Player   OnTriggerEnter");
			BearGameManager.getInstance().mInf.ShowMagnetHint();
		}
		
	}
}
