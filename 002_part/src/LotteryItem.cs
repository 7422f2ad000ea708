/*
 * On player contact, spawns the award effect, adds one lottery count and destroys the item.
 */
using UnityEngine;

public class LotteryItem : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	private void OnTriggerEnter(Collider other){
		if(other.tag=="Player"){
			PlayerControl.self.createAwardSpard();
			BearGameManager.getInstance().mInf.AddLotteryNum(1);
			
			Destroy(gameObject);
			
		}	
	}
}
