/*
 * Coordinates boss fights through a static self set in Awake: isCreateBoss rolls the current
 * theme's entries in bossConfig and stores the winner in curBossInfo, which StartBoss(BossFly)
 * later reads to spawn that boss type and call its FlyIntoScreen. The bosses call back for sounds
 * and for EndBoss, which restores normal mode, leaves the boss scene, records the defeat and
 * destroys the boss after one second.
 */
using UnityEngine;


public class BossManager : MonoBehaviour {

	public static BossManager self;
		
	public GameObject boss = null;
	public GameObject BossFly;
	public GameObject BossShan;
	public GameObject BossCity;
		
	public AudioClip enter;
	public AudioClip hurt;
	public AudioClip die;
	public AudioClip neverGiveUp;
	
	Transform playerTrans;
	
	public bool isBeatCurThemeBoss = false;  //当前这一关是否战胜了boss	
	
	public BossInfo curBossInfo;   //当前这关选择的boss信息
    public BossInfo[] bossConfig;	
	
	void Awake() {
		self = this;
	}

    //当前选择的boss信息,和bossConfig里面的东西对比，
	//因此在此之前要保证bossConfig成功赋值。
    public bool isCreateBoss()
    {
		foreach (BossInfo bossInfo in bossConfig)
        {
			// Entries are tried in order; a failed roll on one matching entry still lets a later
			// entry for the same theme win.
			if (bossInfo.createBossSceneId == MapManager.self.themeId)
            {
				int value = UnityEngine.Random.Range(0,100);
				Debug.Log("createBossProbability:" + bossInfo.createBossProbability + "_" + value);
				// value is 0..99, so a probability of 50 passes on 51 of the 100 values.
				if (value <= bossInfo.createBossProbability)
                {
					curBossInfo = bossInfo;
					return true;
                }
            } 
        }
		return false;
    }
    public void StartBoss(BossState state)
    {
		switch(state){
		case BossState.EnterScene:
           MapManager.self.EnterBossScene();
			break;
			
	
		case BossState.BossFly:
			
			createBoss();
			
			break;
		}
	}
	
	void createBoss(){
		playerTrans = PlayerControl.self.transform;

		IBossController t = null;

		switch(curBossInfo.bossType){
		case BossType.ForestBoss:
			// Spawned 40 units above and 40 behind the player, facing the player's way.
			boss = (GameObject) Instantiate(BossFly,playerTrans.position
					+ playerTrans.up * 40 - playerTrans.forward * 40 ,
					playerTrans.rotation);
			t = (IBossController)boss.GetComponent<BossControl>();
			t.FlyIntoScreen();
			break;
		case BossType.CityBoss:
			// The city boss spawns at the current map's BornPos child.
			boss = (GameObject) Instantiate(BossCity, 
				MapManager.self.curMap.transform.FindChild("BornPos").position,
				MapManager.self.curMap.transform.FindChild("BornPos").rotation);
			t = (IBossController)boss.GetComponent<BossCityControl>();
			break;
		}
		
		if( t != null )
			t.FlyIntoScreen();		
	}

	public void EndBoss(){
        Master.gameMode = GameMode.Normal;//游戏恢复正常模式 
		MapManager.self.LeaveBossScene();
		// DefeatBoss is reported only while the game is Started and only the first time this
		// player is flagged.
		if (!PlayerControl.self.isDefeatBoss && Master.gameState == GameState.Started)
            BearGameManager.getInstance().mInf.DefeatBoss();
        PlayerControl.self.isDefeatBoss = true;
		isBeatCurThemeBoss = true;
		
		if(boss != null){			
			Destroy(boss,1);
		}
	}
	
	public void PlayBossEnter(){
		audio.PlayOneShot(enter);
	}
	public void PlayBossHurt(){
		audio.PlayOneShot(hurt);
	}
	public void PlayBossDie(){
		audio.PlayOneShot(die);
	}
	
	
	

}

[System.Serializable]
public class BossInfo
{
	public BossType bossType;
	public int createBossSceneId = 1;
	public int createBossProbability = 50;
}
