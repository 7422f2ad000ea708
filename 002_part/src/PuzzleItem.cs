/*
 * Puzzle pickup: on player contact it plays the award effect and box animation through the game
 * manager, then destroys itself.
 */
using UnityEngine;

public class PuzzleItem : MonoBehaviour {

	public GameObject normalObj;
	public GameObject FIFAObj;
	private GameObject curObj;
	// Use this for initialization
	void Awake () {
		// Awake forces the normal model visible.
		normalObj.SetActive(true);
	}
	
	private void OnTriggerEnter(Collider other){
		if(other.tag=="Player"){

			PlayerControl.self.createAwardSpard();
			BearGameManager.getInstance().mInf.PlayBoxAni();
			Destroy(gameObject);
		}	
	}
}
