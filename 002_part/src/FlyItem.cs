/*
 * A fly power-up. Touching the player outside ChaseGirl mode hides it, starts flight with its
 * speed, gravity, time and type, and plays the fly sound.
 */
using UnityEngine;

public class FlyItem : MonoBehaviour {
	
	public float flySpeed = 40;
	public float flyGravity = 40;
	public float flyTime = 5;
	public int type = 1;
	// Use this for initialization
	void Start () {
	
	}
	
	void OnEnable()
	{
		this.gameObject.SetActive(true);
	}
	
	void  OnTriggerEnter ( Collider  other  ){
		if(other.tag == "Player" && Master.gameMode != GameMode.ChaseGirl)
		{
			this.gameObject.SetActive(false);
			//物品效果发生
			PlayerControl.self.StartFly(flySpeed, flyGravity, flyTime, type);
			MusicManager.self.PlayFly();
		}
	}
}
