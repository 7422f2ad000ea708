/*
 * Shows a pickup only while the player can still get the activity treasure and the box is shown.
 * On player contact it rolls against prob; on success it clears the player's flag, calls the game
 * manager's activity handler and hides itself.
 */
using UnityEngine;
public class ActivityTrigger : MonoBehaviour
{
	public int prob = 100;
	
	bool isEnable = false;
	void OnEnable()
	{
		 PlayerControl player = PlayerControl.self;
		if(player == null) return;
		if(!player.canGetActTreature || !player.isShowBox)
		{
			gameObject.SetActive(false);
		}
		else
		{
			isEnable = true;
			gameObject.SetActive(true);
		}
		
	}
	void OnDisable()
	{
		isEnable = false;
	}
	void OnTriggerEnter(Collider col)
	{
		if(!isEnable) return;
		Debug.Log("col:"+col.name +",  col.transform.root:"+col.transform.root.name);
		if(col.transform.name == "Player")
		{
			// Integer Random.Range excludes its upper bound, so the roll is 0 to 100: prob 100
			// always passes, and prob 0 passes only on a roll of 0.
			int randomValue = Random.Range(0,101);
			if(randomValue <= prob)//発生の確率
			{
				activeActivity();
			}
		}
	}
	float step = 0.5f;
	void Update()
	{
		if(!isEnable) return;
		step -= Time.deltaTime;
		if(step <= 0)
		{
			step = 0.5f;
			if(!PlayerControl.self.canGetActTreature)
			{
				gameObject.SetActive(false);
			}
		}
	}
	void activeActivity()
	{
		isEnable = false;
		PlayerControl.self.canGetActTreature = false;
		BearGameManager.getInstance().mInf.activtyActivity();
		gameObject.SetActive(false);
	}
}
