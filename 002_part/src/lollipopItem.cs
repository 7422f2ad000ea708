/*
 * A score pickup that matches the player's rotation about once a second and, while the magnet is
 * active and the player is within 100 units, eases toward a point ahead of and above the player.
 * Touching it adds 2000 score, plays the coin sound and effect, and disables it; disabling
 * destroys the object.
 */
using UnityEngine;

public class lollipopItem : MonoBehaviour {
	private Transform tr;
	private Transform targetTrans;
	private Vector3 target;
	
	public void Awake(){
		tr = transform;
		
	}
	
	// Use this for initialization
	void Start () {
	}
	
	private Vector3 playerAngle=Vector3.zero;
	private float curTime=0;
	private int lollipopValue=2000;
	
	public void OnEnable(){
		targetTrans=PlayerControl.self.transform;
	}
	
	
	// Update is called once per frame
	void Update () {
		curTime+=Time.deltaTime;
		// The timer resets to zero, so rotation is matched about once per second rather than every
		// frame.
		if (curTime>1) {
			curTime=0;
			AdjustRotate();
		}
		
		if(BearGameManager.getInstance().mInf.IsMagnet()){
			if(Vector3.Distance(tr.position,targetTrans.position) < 100){
				MoveToPlayer();
			}
			
		}
		
	}
	
	private void MoveToPlayer(){
		// The target sits 10 units in front of the player and 5 above.
		target = targetTrans.position + targetTrans.forward*10 +targetTrans.up*5; 
		// The Lerp fraction scales with the player's speed multiplier; at 60 fps and a multiplier
		// of 1 it closes a quarter of the gap per frame.
		tr.position = Vector3.Lerp (tr.position,target,Time.deltaTime*15*PlayerControl.self.speedMulti());
	}
	
	private void AdjustRotate(){
	playerAngle=PlayerControl.self.transform.eulerAngles;
	transform.eulerAngles = new Vector3(playerAngle.x,playerAngle.y,playerAngle.z);
		
	}

	
	private void OnTriggerEnter(Collider other){
		if(other.tag=="Player"){
			MusicManager.self.PlayCoin();
			PlayerControl.self.createAwardSpard();
			PlayerControl.self.AddScore(lollipopValue);
			this.gameObject.SetActive(false);		
			Destroy(this.gameObject,1);

		}	
	}
	
	
	/// <summary>
	/// Any deactivation, including the one on pickup, destroys the object.
	/// </summary>
	public void OnDisable(){
		Destroy(this.gameObject);
	}
	
}
