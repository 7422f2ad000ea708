/*
 * Drops a meteor under a downward force until its first collision, then freezes its physics and
 * steps it backward along its forward axis; leaving the camera's vertical view range destroys it.
 */
using UnityEngine;

public class BossBombControl : MonoBehaviour {
	
	bool move = false;   //下落完成后转变为前进状态	
	
	//得到的是喷气部分的动画组件，用来缩放模型
	public Animation ani;		
		
	// Use this for initialization
	void Start () {		
		ani.Stop();
	}

	private Vector3 vp;
	
	// Update is called once per frame
	void Update () {
		
		if(Master.gameState == GameState.AlreadyStart){
			ani.Stop();
		}else if(!ani.IsPlaying("Show"))
			ani.Play("Move");
		
		vp = Camera.mainCamera.WorldToViewportPoint(transform.position);
		if(vp.y < 0 || vp.y > 1)
			Destroy(gameObject);
		
		if(Master.gameState == GameState.Win){
			ani.Stop();
		}
		
		if( Master.gameState == GameState.Started ){

			// Steps are per frame, not scaled by deltaTime: 2 units forward while falling, 1 unit
			// back after landing.
			if(!move)
				rigidbody.AddForce( - transform.up * 400);
			
			if(move)
				transform.Translate(-transform.forward,Space.World);
			else{
				transform.Translate(transform.forward * 2,Space.World);
			}
			
		}
		
	}
	
	void OnDisable(){
		if(Master.gameState != GameState.Started)
			Destroy( gameObject );
	}
	
	void OnCollisionEnter(Collision collision) {
		
		// Hits from Player_Weapon objects don't count as landing.
		if(collision.gameObject.tag == "Player_Weapon")
			return;
		
		rigidbody.isKinematic = true;
		move = true;
	}
	
	void OnTriggerEnter(){
	}
}
