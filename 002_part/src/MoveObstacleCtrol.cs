/*
 * Restores its spawn pose on each enable. During START in FixedUpdate, it advances along its
 * forward axis at speed units per second once the player is within distance.
 */
using UnityEngine;

public class MoveObstacleCtrol : MonoBehaviour {
	
	public int distance=300;
	public float speed=20;
	
	private Vector3 initLocation;
	private Quaternion initRot;
	private bool active = false;
	// Use this for initialization
	void Awake(){
		initLocation = new Vector3(transform.localPosition.x,transform.localPosition.y,transform.localPosition.z);
		initRot = Quaternion.Euler(transform.localEulerAngles.x,transform.localEulerAngles.y,transform.localEulerAngles.z);
	}
	// Use this for initialization
	void OnEnable () {
		Reset();
	}

	public void Reset(){
		transform.localPosition = initLocation;
		transform.localRotation = initRot;
		active = true;
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if(Master.gameState == GameState.START)
		
		{
			float dist = Vector3.Distance(transform.position,PlayerControl.self.transform.position);
		if(dist<distance){
			// Inside FixedUpdate, Time.deltaTime returns the fixed step, so movement follows the
			// physics rate.
			transform.Translate(speed * transform.forward * Time.deltaTime, Space.World);
		}
		// isTrigger is written only when it differs from the player's invincibility, making the
		// collider passable while the player is invincible.
		if(collider.isTrigger != PlayerControl.self.invincible)
		collider.isTrigger = PlayerControl.self.invincible;
		}
	}

}
