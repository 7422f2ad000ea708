/*
 * Shows the helmet hint through the game manager whenever any collider enters this trigger.
 */
using UnityEngine;

public class HelmetHint :MonoBehaviour{
	
	public void OnTriggerEnter (Collider other) {
		BearGameManager.getInstance().mInf.ShowHelmetHint();
	}
}
