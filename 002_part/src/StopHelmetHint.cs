/*
 * Stops the helmet hint when any collider enters, with no tag check.
 */
using UnityEngine;


public class StopHelmetHint : MonoBehaviour
{
	public void OnTriggerEnter(Collider other) {
		BearGameManager.getInstance().mInf.StopHelmetHint();
	}
}
