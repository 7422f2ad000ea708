/*
 * Starts titan mode on every player contact; the item itself stays active.
 */
using UnityEngine;

public class TitanItem : MonoBehaviour {
	// Use this for initialization
	void Start () {
		
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player")
		{
			PlayerControl.self.StartTitan();
		}
	}
}
