/*
 * Moves a projectile forward at speed units per second only while the game is Started, and turns
 * its collider into a trigger whenever the player is invincible.
 */
using UnityEngine;

public class Bomb2Control : MonoBehaviour {

	public float speed = 20;
		
	public GameObject gunmu;
	
	
	void Update () {
		
		if(Master.gameState == GameState.Started){				
			transform.Translate(speed * transform.forward * Time.deltaTime,Space.World);
		}
		
		if(Master.gameState == GameState.Started)	
			gunmu.animation.Play("Idle");
		else 
			gunmu.animation.Stop();		
		
		gameObject.collider.isTrigger = PlayerControl.self.invincible;
	}
	
	void OnDisable(){
		Destroy(gameObject);
	}
	
	void OnCollisionEnter(){
		rigidbody.isKinematic = true;
	}

}
