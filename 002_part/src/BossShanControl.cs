/*
 * A boss that, once FlyIntoScreen has been called, eases in ahead of the player for about one
 * second and then hovers at a fixed offset ahead of and above the player, dropping bombs at a
 * shrinking interval. Update runs its State machine only while Master.gameState is Run.
 * FlyIntoScreen must come first because it sets target, which every positioning line dereferences.
 * Each attack plays one of two side animations and starts CreateBomb1, which spawns a bomb half a
 * second later in the player's current lane and parents it to the current map.
 */
using UnityEngine;
using System.Collections;

public class BossShanControl : MonoBehaviour
{
	public Transform target;
	public GameObject boss;
	public GameObject bomb;
	State state;
	float distance;
	float targetDis;
	float time;
	/// <summary>
	/// bombNum counts bombs thrown; TotalBomb is filled with 20 to 29 by FlyIntoScreen.
	/// </summary>
	int bombNum;
	int TotalBomb;
	float attackGap;

	int blood = 6;

	void Update()
	{
		if (Master.gameState != GameState.Run)
			return;

		switch(state)
		{
		case State.FlyInto:
			time += Time.deltaTime;
			if(time > 1)
			{
				time = 0;
				state = State.Attack;
				BossManager.self.PlayBossEnter();
			}
			// distance starts at 0 and moves 2*deltaTime of the remaining gap toward targetDis
			// each frame, about 3% per frame at 60 fps; the switch to Attack happens after one
			// second however close it got.
			distance = Mathf.Lerp(distance, targetDis, Time.deltaTime * 200f*0.01f);
			this.transform.position = target.position - PlayerControl.self.curOffX*Vector3.Normalize(target.right) + target.forward * distance + target.up*10;
			break;
		case State.Attack:
			this.transform.position = target.position - PlayerControl.self.curOffX*Vector3.Normalize(target.right) + target.forward * distance + target.up*10;

			time += Time.deltaTime;
			if(time > attackGap)
			{
				bombNum++;
				// attackGap starts at 2 and drops 0.05 per bomb, floored at 1.2, so from the
				// sixteenth bomb on the interval stays 1.2 seconds.
				attackGap-=0.05f;
				attackGap = Mathf.Max(1.2f, attackGap);
				// The integer overload returns 0 or 1, so each side animation has an even chance.
				if(Random.Range(0,2) == 0)
					boss.animation.Play("LeftBomb");
				else
					boss.animation.Play("RightBomb");
				// The bomb is placed from the boss position half a second later, not from where it
				// is on this frame.
				StartCoroutine("CreateBomb1");
				time = 0;
			}
			break;
		case State.OutScreen:
			Master.gameMode = GameMode.Normal;
			// Returns the game to Normal mode and removes the boss after two seconds.
			Destroy(this.gameObject,2);
			break;
		case State.Die:
			this.transform.position = target.position - PlayerControl.self.curOffX*Vector3.Normalize(target.right) + target.forward * distance + target.up * 70;		
			// Destroy takes effect at the end of the frame, so EndBoss below still runs.
			Destroy(this.gameObject);
			BossManager.self.EndBoss();
			break;
		}
	}

	public void FlyIntoScreen()
	{
		target = PlayerControl.self.transform;
		state = State.FlyInto;
		targetDis = 650;
		attackGap = 2;
		// The integer maximum is excluded, giving 20 to 29.
		TotalBomb = Random.Range(20,30);
	}

	
	IEnumerator CreateBomb1()
	{
		yield return new WaitForSeconds(0.5f);
		// curPath times MaxShift along the player's right picks the lane; curPath -1 puts the bomb
		// one MaxShift to the left of the boss.
		GameObject go = (GameObject)Instantiate(bomb, this.gameObject.transform.position + PlayerControl.self.curPath*PlayerControl.self.MaxShift*Vector3.Normalize(target.right), Quaternion.identity);
		go.transform.parent = MapManager.self.curMap.transform;
		go.transform.localRotation = Quaternion.identity;
	}

	IEnumerator CreateBomb2()
	{
		yield return new WaitForSeconds(0.5f);
		GameObject go1 = (GameObject)Instantiate(bomb, this.gameObject.transform.position + PlayerControl.self.curPath*PlayerControl.self.MaxShift*Vector3.Normalize(target.right),Quaternion.identity);
		go1.transform.parent = MapManager.self.curMap.transform;
		go1.transform.localRotation = Quaternion.identity;
		// The second bomb goes into another lane: from lane 0 it picks -1 or 1, from lane 1 it
		// picks 0 or -1, from lane -1 it picks 0 or 1; any other curPath leaves it at 0.
		int sign = 0;
		int rand = Random.Range(0,2);
		if (PlayerControl.self.curPath ==0) {
			sign = rand ==0? -1:1;
		} else if (PlayerControl.self.curPath ==1) {
			sign = rand ==0? 0:-1;
		} else if (PlayerControl.self.curPath ==-1) {
			sign = rand ==0? 0:1;
		}
		GameObject go2 = (GameObject)Instantiate(bomb, this.gameObject.transform.position + sign*PlayerControl.self.MaxShift*Vector3.Normalize(target.right),Quaternion.identity);
		go2.transform.parent = MapManager.self.curMap.transform;
		go2.transform.localRotation = Quaternion.identity;

	}

	/// <summary>
	/// Same two-bomb lane pattern as CreateBomb2.
	/// </summary>
	IEnumerator CreateBomb3()
	{
		yield return new WaitForSeconds(0.5f);
		GameObject go1 = (GameObject)Instantiate(bomb, this.gameObject.transform.position + PlayerControl.self.curPath*PlayerControl.self.MaxShift*Vector3.Normalize(target.right),Quaternion.identity);
		go1.transform.parent = MapManager.self.curMap.transform;
		go1.transform.localRotation = Quaternion.identity;
		int sign = 0;
		int rand =Random.Range(0,2);
		if (PlayerControl.self.curPath ==0) {
			sign = rand ==0? -1:1;
		} else if (PlayerControl.self.curPath ==1) {
			sign = rand ==0? 0:-1;
		} else if (PlayerControl.self.curPath ==-1) {
			sign = rand ==0? 0:1;
		}
		GameObject go2 = (GameObject)Instantiate(bomb, this.gameObject.transform.position + sign*PlayerControl.self.MaxShift*Vector3.Normalize(target.right),Quaternion.identity);
		go2.transform.parent = MapManager.self.curMap.transform;
		go2.transform.localRotation = Quaternion.identity;

	}

	enum State
	{
		None,
		FlyInto,
		Attack,
		Die,
		OutScreen
	}
}
