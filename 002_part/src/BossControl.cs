/*
 * Runs the forest boss: after FlyIntoScreen targets the player, Update, only while the game is
 * Started, spends one second in FlyInto easing the boss ahead of the player 40 units up, then
 * fires meteor attacks from a fixed distance at an interval that shrinks to 1.2 s. Every attack
 * clones the single bomb prefab into the current map in the player's lane, with a second meteor in
 * another lane once bombNum passes 10. GetHurt counts blood down to Die, which plays the flyer's
 * fall-off clip and ends the fight once through BossManager.
 */
using UnityEngine;
using System;
using System.Collections;


public class BossControl : MonoBehaviour ,IBossController {

	public Transform target;
	
	public GameObject boss;     //Boss模型    
	public GameObject bomb;     //陨石
	public GameObject weapon;   //掉落的武器
	
	private enum State{
		None,
		FlyInto,
		Attack,
		Die,
		OutScreen,
	}
	
    private State state;
	
	/// <summary>
	/// Private, so every instance starts with 6 hits; each GetHurt removes one.
	/// </summary>
	private int blood = 6;		
	/// <summary>
	/// Forward offset from the player; eased only during FlyInto, then held.
	/// </summary>
	float distance;	
	float targetDis;
	float time;
	int bombNum;
	int TotalBomb;		
	float attackGap;
	
	public GameObject flyer;
	
	private bool dying = false;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
				
		if( Master.gameState != GameState.Started )
			return;
		
		switch( state ){
		case State.FlyInto:
					
			// FlyInto lasts just over one second of Started frames; time is then cleared so the
			// first attack waits the full attackGap.
			time += Time.deltaTime;
			
			if(time > 1){
				time = 0;
				state = State.Attack;
				BossManager.self.PlayBossEnter();
			}
			
			// distance starts at 0 and moves toward 350 by a deltaTime*2 fraction per frame: at 60
			// fps that is about 3.3%, so 0 becomes about 11.7.
			distance = Mathf.Lerp(distance, targetDis, Time.deltaTime*2);			
			// The boss sits 40 up along the player's up axis, shifted by minus curOffX along the
			// player's right.
			transform.position = target.position - PlayerControl.self.curOffX * Vector3.Normalize(target.right) + target.up* 40 + target.forward * distance;
			
			break;
		
		case State.Attack:
	
			transform.position = target.position - PlayerControl.self.curOffX * Vector3.Normalize(target.right) + target.up* 40 + target.forward * distance;
				
			time += Time.deltaTime;
			
			if( time > attackGap ){
				bombNum ++;
				attackGap -= 0.05f;
			    attackGap = Mathf.Max(1.2f, attackGap);   //最多一秒一个
				
				// With TotalBomb 27, half is 13 by integer division: attacks 1-10 use CreateBomb1,
				// 11-13 CreateBomb2, 14 onward CreateBomb3.
				if(bombNum > TotalBomb / 2){
					boss.animation.Play("DoubleBomb");
					boss.animation.PlayQueued("FlyIdle");
					StartCoroutine("CreateBomb3");

				}else if(bombNum > 10){
					
					if(UnityEngine.Random.Range(0,2) == 0){
						boss.animation.Play("LeftBomb");
					}else{
						boss.animation.Play("RightBomb");
					}
					
					boss.animation.PlayQueued("FlyIdle");
					
					StartCoroutine("CreateBomb2");
					
				}else{
					
					if(UnityEngine.Random.Range(0,2) == 0){
						boss.animation.Play("LeftBomb");
					}else{
						boss.animation.Play("RightBomb");
					}
					
					StartCoroutine("CreateBomb1");
					
				}
					
				time = 0 ;
					
			}
			
			
			break;
			
		case State.OutScreen:
			
            Master.gameMode = GameMode.Normal;
			Destroy(gameObject,2);
			break;
		
		case State.Die:		
			
			// Keeps the Attack placement so the boss stays with the player while it falls off.
			transform.position = target.position - PlayerControl.self.curOffX * Vector3.Normalize(target.right) + target.up* 40 + target.forward * distance;
						
			if(!dying){
				dying = true;
				flyer.animation.Play("FallOff");
				// Removal waits for the fall-off animation, or 1 s at most (EndBoss destroys the boss).
				Destroy(gameObject,flyer.animation["FallOff"].length);
				
				// EndBoss runs once, on the first frame in Die while the game is started.
				BossManager.self.EndBoss();
			}
			
			break;
		}
		
		
	}
	
	/// <summary>
	/// Called by BossManager after spawning; distance is not reset here, so a fresh instance starts
	/// from 0.
	/// </summary>
	public void FlyIntoScreen(){
		target = PlayerControl.self.transform;

		state = State.FlyInto;
		targetDis = 350;		
		attackGap = 2;
		// Range(20,30) on ints gives 20 to 29.
		TotalBomb = UnityEngine.Random.Range(20,30);
	}

	IEnumerator CreateBomb1(){
		yield return new WaitForSeconds(0.5f);
		
		// The first meteor lands in the player's current lane, offset curPath times MaxShift along
		// the player's right.
		GameObject tempObj = (GameObject)Instantiate(bomb,gameObject.transform.position + PlayerControl.self.curPath*PlayerControl.self.MaxShift* 
			Vector3.Normalize(target.right),Quaternion.identity);		
		tempObj.transform.parent = MapManager.self.curMap.transform;
		tempObj.transform.localRotation = Quaternion.identity;   //将陨石转到和当前地图相同的方向上！
		
		// 30% weapon chance: 3 of the 10 values 0..9.
		if(UnityEngine.Random.Range(0,10) < 3)	
			CreateWeapon();		
	}
	
	IEnumerator CreateBomb2(){
		yield return new WaitForSeconds(0.5f);
		
		GameObject tempObj = (GameObject)Instantiate(bomb,gameObject.transform.position + PlayerControl.self.curPath*PlayerControl.self.MaxShift* 
			Vector3.Normalize(target.right),Quaternion.identity);		
		tempObj.transform.parent = MapManager.self.curMap.transform;
		tempObj.transform.localRotation = Quaternion.identity;   //将陨石转到和当前地图相同的方向上！
		
		int shift = 0;  //偏移
		
		int temp = UnityEngine.Random.Range(0,2);		
		if(PlayerControl.self.curPath == 0){   //中路的时候，随机偏左或偏右一路，左右路公用一个概率就可以了
			shift = temp == 0? -1 :1;
		}else if(PlayerControl.self.curPath == 1){  //右边的时候，随机偏移到中路或者左路
			shift = temp == 0 ? 0: -1;
		}else if(PlayerControl.self.curPath == -1){  //左边的时候，随机偏移到其他两条路上
			shift = temp == 0 ? 0: 1;
		}
			
		// The second meteor takes the other-lane shift; a curPath outside -1..1 leaves shift at 0.
		GameObject tempObj2 = (GameObject)Instantiate(bomb,gameObject.transform.position + shift*PlayerControl.self.MaxShift* 
			Vector3.Normalize(target.right),Quaternion.identity);		
		tempObj2.transform.parent = MapManager.self.curMap.transform;
		tempObj2.transform.localRotation = Quaternion.identity;   //将陨石转到和当前地图相同的方向上！
		
		if(UnityEngine.Random.Range(0,10) < 3)	
			CreateWeapon();
	}
	
	IEnumerator CreateBomb3(){
		yield return new WaitForSeconds(0.5f);
		
		GameObject tempObj = (GameObject)Instantiate(bomb,gameObject.transform.position + PlayerControl.self.curPath*PlayerControl.self.MaxShift* 
			Vector3.Normalize(target.right),Quaternion.identity);		
		tempObj.transform.parent = MapManager.self.curMap.transform;
		tempObj.transform.localRotation = Quaternion.identity;   //将陨石转到和当前地图相同的方向上！
		
		int shift = 0;  //偏移
		
		int temp = UnityEngine.Random.Range(0,2);		
		if(PlayerControl.self.curPath == 0){   //中路的时候，随机偏左或偏右一路，左右路公用一个概率就可以了
			shift = temp == 0? -1 :1;
		}else if(PlayerControl.self.curPath == 1){  //右边的时候，随机偏移到中路或者左路
			shift = temp == 0 ? 0: -1;
		}else if(PlayerControl.self.curPath == -1){  //左边的时候，随机偏移到其他两条路上
			shift = temp == 0 ? 0: 1;
		}
		
		GameObject tempObj2 = (GameObject)Instantiate(bomb,gameObject.transform.position + shift*PlayerControl.self.MaxShift* 
			Vector3.Normalize(target.right),Quaternion.identity);		
		tempObj2.transform.parent = MapManager.self.curMap.transform;
		tempObj2.transform.localRotation = Quaternion.identity;
		
		// Raised to 70% for the double attack.
		if(UnityEngine.Random.Range(0,10) < 7)	
			CreateWeapon();
	}
	
	void CreateWeapon(){
		
		// Lane -1, 0 or 1, spawned 50 units ahead of the boss.
		int path = UnityEngine.Random.Range(0,3) - 1;
		
		GameObject tempObj = (GameObject)Instantiate( weapon , gameObject.transform.position 
					+ path*PlayerControl.self.MaxShift * Vector3.Normalize(target.right)
					+ transform.forward * 50  ,Quaternion.identity);
		
		tempObj.transform.parent = MapManager.self.curMap.transform;
		tempObj.transform.localRotation = Quaternion.identity;
	}
	
	public void GetHurt(){
		blood -- ;
		
		// Reaching 0 switches to Die and plays the die sound; the dying flag limits the fall-off
		// and EndBoss work to one frame.
		if(blood <= 0){
			state = State.Die;
			BossManager.self.PlayBossDie();
		}else{
			BossManager.self.PlayBossHurt();
		}
	}
	
	
}
