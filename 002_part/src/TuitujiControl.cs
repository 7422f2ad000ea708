/*
 * Animates gunmu. Type 1 calls UpdateItem and plays animName only while gameState is GAMING,
 * stopping it otherwise. Any other type starts the clip once the player comes within distance and
 * never stops it.
 */
using UnityEngine;

public class TuitujiControl : ItemControl {
	public GameObject gunmu;
	
	public string animName = "Idle";

	public int type = 1;
	
	void OnEnable(){
		// Rewinds and samples the clip so the model shows its first frame on every enable.
		gunmu.animation[animName].time = 0;
		gunmu.animation.Sample();
		Reset();
	}
	
	// Update is called once per frame
	void Update () {
		if(type == 1)
		{
			UpdateItem();
			if(Master.gameState == GameState.GAMING)
				gunmu.animation.Play(animName);
			else
				gunmu.animation.Stop();
		}
		else
		{
			float tempDistance = Vector3.Distance(transform.position,PlayerControl.self.transform.position);
			
			if(tempDistance < distance)
			{
			
				gunmu.animation.Play(animName);
			}
		}
	}
}
