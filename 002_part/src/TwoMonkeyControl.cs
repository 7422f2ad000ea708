/*
 * Obstacle that moves during play when the player is near. It becomes a pass-through trigger while
 * the player slides or is invincible, and counts a slide obstacle on contact.
 */
using UnityEngine;

public class TwoMonkeyControl : ItemControl {
	
	// Update is called once per frame
	void Update () {
		
		if(Master.gameState == GameState.GAMING && active)
		{
			float tempDistance = Vector3.Distance(transform.position,PlayerControl.self.transform.position);
			
			if (tempDistance < distance)
			{
				// The negative forward vector makes it travel opposite to its facing, at speed
				// units per second.
				transform.Translate(-transform.forward*Time.deltaTime* speed, Space.World);
			}
		}
		
		if(PlayerControl.self.isSlide || PlayerControl.self.invincible)
		{
			//主角缩小或者无敌的情况下，主角可以穿过该物体
			collider.isTrigger = true;
		}
		else
		{
			collider.isTrigger = false;
		}
	}



	void OnTriggerEnter(Collider other) {
		if(other.tag == "Player")
		{
			BearGameManager.getInstance().mInf.AddSlideObstacle();
		}
	}
}
