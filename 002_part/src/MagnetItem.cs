/*
 * Magnet pickup: touching it hides it, plays the coin sound and starts the player's magnet.
 */
using UnityEngine;

public class MagnetItem : MonoBehaviour {
	public bool isRandom = true;
	
	void OnEnable () {
		if(isRandom){
			//根据几率随机显示道具
			if(Random.Range(0,100)<20){
				this.gameObject.SetActive(true);
			}
			else{
				this.gameObject.SetActive(false);
			}
		}
	}
	
	private void Start(){
		
		
		
	}
	
	private void OnTriggerEnter(Collider other){
		if(other.tag=="Player"){
			this.gameObject.SetActive(false);
			PlayerControl.self.createAwardSpard();
			MusicManager.self.PlayCoin();
			PlayerControl.self.StartMagnet();
		}	
	}
}
