/*
 * Bonus trophy that spins by default; on player contact it plays effects, adds score and destroys
 * itself.
 */
using UnityEngine;

public class WordCup : MonoBehaviour {
	
	public int score = 1000;
	public bool isRoll=true;
	
	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player")
		{
			PlayerControl.self.createAwardSpard();
			MusicManager.self.PlayCoin();
			BearGameManager.getInstance().mInf.PlayScoreAni();
			//计算分数和个数
			PlayerControl.self.AddScore(score);
			Destroy(gameObject);
		}
	}
	
	void Update(){
		// Turns three degrees per frame about local z, so the spin rate varies with frame rate.
		if(isRoll)transform.Rotate(Vector3.forward*3);
	}
}
