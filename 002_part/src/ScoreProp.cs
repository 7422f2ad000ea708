/*
 * Drives a collectible score item. Every second it copies the player's rotation, and while the
 * magnet is active it glides toward a point ahead of and above the player once it is within 100
 * units. Touching the player grants a reward that depends on type. Pineapple, Banana and Lollipop
 * add getScore and report a high-score item. The three New types play a path tween, then
 * StrawBerryNew adds a life or score and OrangeNew starts acceleration.
 */
using UnityEngine;

public class ScoreProp : MonoBehaviour {
	
	private Transform tr;
	private Transform targetTrans ;//目标对象
	public int getScore = 500;
	public ScorePropType type ;
	private Vector3 target;
	private Vector3 playerAngle = Vector3.zero;
	private float curTime = 0;
	// Use this for initialization
	public void Awake () {
		tr = transform;
	}
	
	void Start () {
	}
	
	public void OnEnable () {
		// Cached again on every enable because Update and MoveToPlayer read it, so
		// PlayerControl.self must exist before the item is enabled.
		targetTrans = PlayerControl.self.transform ;
		
	}
	
	// Update is called once per frame
	void Update () {
		curTime +=Time.deltaTime;
		// Rotation sync runs about once per second; curTime resets to 0 instead of subtracting 1,
		// so leftover time is dropped.
		if(curTime > 1)
		{
			curTime = 0 ;
			AdjustRotate();
		}
		if(BearGameManager.getInstance().mInf.IsMagnet ())
		{
			if(Vector3.Distance(tr.position,targetTrans.position )< 100)
				MoveToPlayer();
		}
	}
	
	void MoveToPlayer()
	{
		target = targetTrans.position + targetTrans.forward * 10 + targetTrans.up * 5;
		// The Lerp fraction scales with frame time and the speed multiplier: at 60 fps with a
		// multiplier of 1 it is 15/60 = 0.25, a quarter of the remaining gap each frame.
		tr.position = Vector3.Lerp(tr.position,target,Time.deltaTime * 15 * PlayerControl.self.speedMulti());
	}

	void AdjustRotate()
	{
		playerAngle = PlayerControl.self.transform.eulerAngles;
		this.transform.eulerAngles = new Vector3(playerAngle.x,playerAngle.y,playerAngle.z);
	}
	
	void OnTriggerEnter(Collider other) {
		//拿到玩家后，玩家加分
		if(other.tag == "Player")
		{
			if(type == ScorePropType.Pineapple||type == ScorePropType.Banana||type == ScorePropType.Lollipop)
			{
				MusicManager.self.playGotJewel();
				PlayerControl.self.createAwardSpard();
				PlayerControl.self.AddScore(getScore);
				BearGameManager.getInstance().mInf.GetHighScoreItem((int)type);
				gameObject.SetActive (false);
				Destroy(gameObject,1f);
			}
			else if(type == ScorePropType.PineappleNew || 
			        type == ScorePropType.StrawBerryNew||
			        	type == ScorePropType.OrangeNew )
			{
				MusicManager.self.playGotJewel();
				PlayerControl.self.createAwardSpard();
				BearGameManager.getInstance().mInf.playPathTween(transform);
				if(type == ScorePropType.StrawBerryNew)
				{
					// Adds a life only while the current life is below the current level;
					// otherwise the strawberry turns into getScore points.
					if (BearGameManager.getInstance().mInf.GetCurLife () < 
					BearGameManager.getInstance().mInf.GetCurLevel ()) 
					{
						BearGameManager.getInstance().mInf.AddCurRoleLife();
					}
					else
					{
						PlayerControl.self.AddScore(getScore);
					}
				}
				else if(type == ScorePropType.OrangeNew)
				{
					PlayerControl.self.StartAcc(3,2);
				}
				// SetActive(false) runs OnDisable, which already queues Destroy on this object.
				gameObject.SetActive (false);
				Destroy(gameObject,1f);
			}
		}
	}
	
	public void OnDisable()
	{
		Destroy(gameObject);
	}
}
