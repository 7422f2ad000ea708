/*
 * Launches the player into a high jump with this item's speed and gravity, either through DoAction
 * or on player contact outside MONKEY mode.
 */
using UnityEngine;

public class HighJumpItem : MonoBehaviour {
	public GameObject mogu;
	public GameObject spark;
	public float speed=40f;
	public float gravity=40f;
	
	// Use this for initialization
	void Start () {
	}
	
	public void DoAction () {
		PlayerControl.self.StartHighJump(speed,gravity);
	}
	private void OnTriggerEnter(Collider other){
		if(other.tag=="Player"){
			if(Master.gameMode == GameMode.MONKEY)
				return;
		
			// The player is placed at the item's position first, so the jump begins there.
			PlayerControl.self.transform.position = transform.position;
			PlayerControl.self.StartHighJump(speed,gravity);
		    if(mogu!=null && mogu.animation["Shake"]!=null)
			  mogu.animation.Play("Shake");
		}	
	}
}
