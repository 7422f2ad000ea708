using UnityEngine;

public enum GameState{
    Start,
    Pause,
    Running,
    Die,
	Resume
}



/// <summary>
/// Values start at 1, so default(ItemType) is 0 and matches no named member; code that casts a
/// stored int should not treat 0 as an item.
/// </summary>
public enum ItemType{
	Helmet = 1 ,//头盔
	Magnet,//吸铁石
	DoubleCoin,//双倍金币
	FlyerItem,//飞行道具
	Monkey,//猴子模式
	Coin,//金币
	Diamond,//钻石
	Apple,
	Lottery,
	Role,
	Boss,
	StartFlyer,
    PlaytimeDoubleCoin,
    PlayTime,
    JumpObstacle,
    SlideObstacle,
    RescusiveProp,
	Daijinjuan15,//15元代金券
	Melcon,
	Peach,
}

/// <summary>
/// PropType starts at 0 and is a separate numbering from ItemType, so an item cannot be cast
/// directly to a prop of the same name.
/// </summary>
public enum PropType
{
    Magnet,//吸铁石 0
    DoubleCoin,//双倍金币 1
    Shield,//护盾 2
    Flyer,//飞行道具 3
    StartFlyer, // 起始地飞行 4
    PlayTimeDoubleCoin,//有效时长双倍金币 5
    Helmet,//头盔 6
    Rescusive//复活珠 7
}

public enum GameMode{
	None,
	NormalRun,
    SinglePlankBridge,
	Die,
    Fly,
    HighJump,
    MonkeyJump,
    Acc,
    Titan,
    BossFly,
    Guide,
    DriveTiger,
    CaiHong,
    FIFA,
}

public enum DeadMode{
	Hithead,
	Falloff,
	Jiazi,
	Dishu,
	River,
    Mud,
}

public enum Gesture{
	none,
	up,
	down,
	left,
	right,
	click,
    Helmet, // 头盔
}

public enum LayerName {
	NGUI,
	UI
} 

public enum BuyCostType{
    None,
    Coin,
    Diamond,
	Peach,
	Melon,
    RMB
}

/// <summary>
/// Tells a model load whether its result is set directly or handed back through LoadModelCallback.
/// </summary>
public enum LoadOverResault{
	SET,
	CALLBACK,
}
public delegate void LoadModelCallback(string _modelId, GameObject obj);

public interface BearUIInf
{
	int GetGameRedEnvelope();
    float GetGameScore();
    float GetGameDistance();
    int GetLife();
    void SetLife();
    float GetSpeed();
    float GetSpeedMulti();
    int GetPlayCoin();
    float GetDisCheck();
    void AddDisCheck();

    void StartVideo();
    void PlayerControlAddCoin(int value);
    bool IsShowRoadName();
    bool IsAwardMap();
    GameObject GetCurMap();
    void StartMagnet();
    /// <summary>
    /// type defaults to 1 when the caller omits it.
    /// </summary>
    void StartFly(float speed, float gravity, float time,int type = 1);
    void StopMagnet();
    void SurrectionPlayer();
    int GetTotalMapCount();
	int GetReachItem(int id);
	void ChangeLayer (Transform tr, string str);
    bool IsShowStartScene();
    void StartGame1();
    void StartGame();
    void OnMenu();
    void EndBoss();
    void MapManagerInit();
    int getPassedMapCount();
}
