/*
 * Runs the city boss fight. BossManager calls FlyIntoScreen, which clears the entry point, targets
 * the player and starts playBossAni; that coroutine later switches the state from IntoScreen to
 * Attack. Update acts only while the game is Started: it eases the boss toward a point ahead and
 * to the right, then holds it ahead of the player at the entry height and launches meteor attacks
 * at a shrinking interval. GetHurt counts blood down to Die, where BossManager.EndBoss runs once.
 */
using UnityEngine;
using System;
using System.Collections;


public class BossCityControl : MonoBehaviour ,IBossController {

	public Transform target;
	
	public GameObject boss;     //Boss模型    
	public GameObject[] bombs;  //陨石的array
	public GameObject weapon;   //掉落的武器
	
	private enum State{
		None,
		IntoScreen,
		Attack,
		Die,
		OutScreen,
	}
	
    private State state;
	
	/// <summary>
	/// Hits left; each GetHurt removes one, and reaching 0 or below switches to Die.
	/// </summary>
	public int blood = 6;		
	/// <summary>
	/// Forward offset from the player used in Attack and Die, seeded when Attack begins and eased
	/// toward targetDis.
	/// </summary>
	float distance;	
	float targetDis;
	/// <summary>
	/// Seconds since the last attack.
	/// </summary>
	float time;
	int bombNum;
	int TotalBomb;		
	/// <summary>
	/// Seconds between attacks: 2 at start, 0.05 less after each, never below 1.2.
	/// </summary>
	float attackGap;
		
	/// <summary>
	/// Vector3.zero marks the entry point as not yet computed; FlyIntoScreen resets it.
	/// </summary>
	private Vector3 intoScreenPos = Vector3.zero;
	private Vector3 intoScreenRot = Vector3.zero;
	
	public GameObject car;   //Boss坐的车的模型
	
	private bool dying = false;
	
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

		if( Master.gameState != GameState.Started )
			return;
		
		switch( state ){
		case State.IntoScreen:
					
			if(intoScreenPos == Vector3.zero){
				
				intoScreenPos = transform.position + transform.forward * 200 + transform.right * 120;
			}else{
				// Covers 3% of the remaining gap each frame, so a 100-unit gap becomes 97, then
				// 94.09, approaching without a set arrival time.
				transform.position += (intoScreenPos - transform.position) * 0.03f;
			}
					
			break;
		
		case State.Attack:
			
			distance = Mathf.Lerp(distance, targetDis, Time.deltaTime*2);
			
			// Height stays at the entry point's y; the lateral shift is minus curOffX along the
			// player's right, then distance ahead plus 3 up.
			transform.position = new Vector3(target.position.x, intoScreenPos.y, target.position.z) 
				 - PlayerControl.self.curOffX * Vector3.Normalize(target.right) 
				 + target.forward * distance + Vector3.up * 3;   //BossCity移动的路径！				 
				
			time += Time.deltaTime;
			
			if( time > attackGap ){
				bombNum ++;
				attackGap -= 0.05f;
				attackGap = Mathf.Max(1.2f,attackGap);   //最多一秒一个
				
				// TotalBomb / 2 is integer division: with 25 it is 12, so attacks 1-10 call
				// CreateBomb1, 11-12 CreateBomb2, and 13 onward CreateBomb3; with 20 the half is
				// 10 and CreateBomb2 never runs.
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
					
					StartCoroutine("CreateBomb2");//双路陨石攻击
					
				}else{
					
					if(UnityEngine.Random.Range(0,2) == 0){
						boss.animation.Play("LeftBomb");
					}else{
						boss.animation.Play("RightBomb");
					}
					
					StartCoroutine("CreateBomb1"); //单路陨石攻击
					
				}
					
				time = 0 ;
					
			}
			
			
			break;
			
		case State.OutScreen:
			
            Master.gameMode = GameMode.Normal;
			Destroy(gameObject,2);
			break;
		
		case State.Die:		
			
			// Keeps following the player with the Attack formula, but distance is no longer eased.
			transform.position = new Vector3(target.position.x, intoScreenPos.y, target.position.z) 
							 - PlayerControl.self.curOffX * Vector3.Normalize(target.right) 
							 + target.forward * distance + Vector3.up * 3;
			
			// EndBoss runs once, on the first frame in Die while the game is started.
			if(!dying){
				dying = true;
				BossManager.self.EndBoss();
			}
			
			break;
		}
		
		
	}
	
	public void FlyIntoScreen(){
		intoScreenPos = Vector3.zero;
		intoScreenRot = Vector3.zero;
		
		target = PlayerControl.self.transform;

		state = State.IntoScreen;
		targetDis = 350;		
		attackGap = 2;
		// Integer Random.Range excludes the upper bound, so TotalBomb is 20 to 29.
		TotalBomb = UnityEngine.Random.Range(20,30);   //先把随机范围存下来，以便进度条显示
		
		car.animation.Play("Turn");
		car.animation.PlayQueued("Idle");
		
		StartCoroutine("playBossAni");
	}
	
	IEnumerator playBossAni(){
		boss.animation.Play("CityBossShow");
		// Until 45% of the show clip has played, Update stays in IntoScreen.
		yield return new WaitForSeconds(boss.animation["CityBossShow"].length * 0.45f);		
		// The boss-to-player vector's z in the boss's own frame seeds distance, which Attack then
		// eases toward 350.
		distance = transform.InverseTransformDirection(transform.position - target.position).z;
		state = State.Attack;
	    BossManager.self.PlayBossEnter();
	}

	IEnumerator CreateBomb1(){
		yield return new WaitForSeconds(0.5f);
		
		// Picks one prefab index in 0..bombs.Length-1; an empty array throws here.
		GameObject bomb = bombs[UnityEngine.Random.Range(0,bombs.Length)];		
		
		// Spawns in the player's lane: curPath times MaxShift along the player's right, from the
		// boss position.
		GameObject tempObj = (GameObject)Instantiate(bomb,gameObject.transform.position + PlayerControl.self.curPath*PlayerControl.self.MaxShift* 
			Vector3.Normalize(target.right),Quaternion.identity);		
		tempObj.transform.parent = MapManager.self.curMap.transform;
		tempObj.transform.localRotation = Quaternion.identity;   //将陨石转到和当前地图相同的方向上！
		
		// 3 of the 10 values 0..9 pass, a 30% weapon chance.
		if(UnityEngine.Random.Range(0,10) < 3)	
			CreateWeapon();		
	}
	
	IEnumerator CreateBomb2(){
		yield return new WaitForSeconds(0.5f);

		GameObject bomb = bombs[UnityEngine.Random.Range(0,bombs.Length)];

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
			
		// The second meteor uses the same prefab; a curPath outside -1..1 leaves shift at 0, the
		// middle lane.
		GameObject tempObj2 = (GameObject)Instantiate(bomb,gameObject.transform.position + shift*PlayerControl.self.MaxShift* 
			Vector3.Normalize(target.right),Quaternion.identity);		
		tempObj2.transform.parent = MapManager.self.curMap.transform;
		tempObj2.transform.localRotation = Quaternion.identity;   //将陨石转到和当前地图相同的方向上！
		
		if(UnityEngine.Random.Range(0,10) < 3)	
			CreateWeapon();
	}
	
	IEnumerator CreateBomb3(){
		yield return new WaitForSeconds(0.5f);
		
		GameObject bomb = bombs[UnityEngine.Random.Range(0,bombs.Length)];
		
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
		tempObj2.transform.localRotation = Quaternion.identity;   //将陨石转到和当前地图相同的方向上！
		
		// 7 of 10 values pass, so the double attack drops a weapon 70% of the time.
		if(UnityEngine.Random.Range(0,10) < 7)	
			CreateWeapon();
	}
	
	void CreateWeapon(){
		
		// Range(0,3) - 1 gives a lane of -1, 0 or 1; the weapon appears 50 units ahead along the
		// boss's forward axis.
		int path = UnityEngine.Random.Range(0,3) - 1;
		
		GameObject tempObj = (GameObject)Instantiate( weapon , gameObject.transform.position 
					+ path*PlayerControl.self.MaxShift * Vector3.Normalize(target.right)
					+ transform.forward * 50  ,Quaternion.identity);
		
		tempObj.transform.parent = MapManager.self.curMap.transform;   //Also these weapons will be in the current map!
		tempObj.transform.localRotation = Quaternion.identity;
	}
	
	public void GetHurt(){
		blood -- ;
		
		// Reaching 0 or below plays the die sound; EndBoss then follows from Update in Die.
		if(blood <= 0){
			state = State.Die;
			BossManager.self.PlayBossDie();
		}else{
			BossManager.self.PlayBossHurt();
		}
	}
	
}
