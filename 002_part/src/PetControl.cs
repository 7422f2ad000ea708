/*
 * Hides the pet once the game is won. Otherwise it plays Run each frame, and after five seconds it
 * may switch to Idle for one Idle length before cross-fading back to Run.
 */
using UnityEngine;
using System.Collections;

public class PetControl : MonoBehaviour {
	bool canPlayRun = true;
	float upTime;
	public void Jump()
	{
		if(animation["Jump"]!=null)
			animation.Play("Jump");
	}
	IEnumerator PlayJump()
	{
		animation.Play("Jump");
		yield return new WaitForSeconds(animation["Jump"].length);
	}
	void Update () {
		if(Master.gameState == GameState.win)
		{
			gameObject.SetActive(false);
		}
		Run();
	}
	public void Run()
	{
		upTime += Time.deltaTime;
		
		if(canPlayRun)
		{
			animation.Play("Run");
		}
		if(upTime>5+animation["Idle"].length)
		{
			upTime = 0;
			animation.CrossFade("Run");
			canPlayRun = true;
			
		}else if(upTime>5)
		{
			// Range(0,100) gives 0 to 99, so 49 of the 100 values pick Idle and the other 51
			// restart the timer while running. Once Idle is chosen, canPlayRun stays false until
			// upTime passes 5 plus the Idle length.
			if(Random.Range(0,100)>50){
				canPlayRun = false;
				animation.Play("Idle");
			}else{
				if(canPlayRun)
					upTime = 0;
			}
		}
	}
	public void Slide()
	{
		if(animation["Jump"]!=null)
				animation.Play("Jump");
	}
}
