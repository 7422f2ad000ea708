using UnityEngine;

public enum GameState{
    Start,
    Pause,
    Running,
    Die,
	Resume,
	// States named by single files with no counterpart above.
	AlreadyStart,
	Win,
	NOMOVING,
	// Other names the files use for the states above.
	Prepare = Start,	// GameManager: on the menu, before a run
	Init = Start,	// CameraFollow: not following yet
	scene_idel = Start,	// MainUI: the intro plays, the run has not begun
	END = Start,	// UIHouse: the same moment as scene_idel
	none = Pause,	// GameRunUI: pause button, no double coins left
	ShopState = Pause,	// PropManager: shop opened mid-run, preGameState restores the run
	ShopUI = Pause,	// UIManager.ShowCoinShop
	CHARGE = Pause,	// StartGameUI: shop opened for start flyers
	Gameing = Running,	// StartScene: the intro ends and the run begins
	Playing = Running,	// MainUI: a run begins without the intro
	START = Running,
	GAMING = Running,
	Started = Running,
	update = Running,
	playing = Running,
	PLAY = Running,
	Run = Running,
	run = Running,
	CollectState = Running,	// PropManager: prop timers tick while running
	GAME_PLAYING = Running,	// BuyHelmetUI: play resumes after the purchase
	over = Die,	// HunterControl: the player has died
	Result = Die,
	DEAD = Die,
	win = Win,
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
	// Obstacle kinds passed to PlayerData.AttackObstacle/GetAttackObstacle (one counter for all).
	ObstacleType,
	Obstacle_Destory,
	Stone,
	Killer,
	MOGU,
	KICK_ANIMAL_IMIT_OBSTACLE,
	// Other names the files use for the items above; the values stay 1..20, which ItemNames,
	// mission targetIds and the "itemUsed"/"buyItem" PlayerPrefs keys follow.
	HelmetType = Helmet,	// PlayerData.AddItem: 安全帽数量
	HELMET = Helmet,
	Item_Prop = Helmet,	// PropManager: a helmet used
	CHANCE_SHIELD = Helmet,	// SevenDayRewardUI (helmet sprite)
	MagnetType = Magnet,
	magnet = Magnet,
	Item_Magnet = Magnet,
	IMMOBILE_CARD = Magnet,	// SevenDayRewardUI (magnet sprite)
	DiamondType = DoubleCoin,	// PlayerData.AddItem adds the double coin prop
	Item_DoubleCoin = DoubleCoin,
	MAGIC_BOMB = DoubleCoin,	// SevenDayRewardUI
	FlyType = FlyerItem,	// PlayerData.AddItem: 滑翔机数量
	Item_Flyer = FlyerItem,
	BLINK_CARD = FlyerItem,	// SevenDayRewardUI (flyer sprite)
	GoldenCoinType = Coin,	// 金币数量
	GOLD = Coin,
	Gem2Type = Diamond,	// 钻石数量
	DOUBLE_DANCE_CARD = Diamond,	// SevenDayRewardUI (diamond sprite)
	MissPotatoType = Apple,	// PlayerData.AddItem: AddApple
	GoldBoxType = Lottery,	// PlayerData.AddItem: one lottery ticket
	Item_StartFlyer = StartFlyer,
	FLYER = StartFlyer,	// StartGameUI: the start flyer used
	SUPERCOIN = PlaytimeDoubleCoin,	// StartGameUI.OnDouble
	SUPER_SHIELD = RescusiveProp,	// SevenDayRewardUI
	MissCoinBoxType = Daijinjuan15,	// PlayerData.AddItem: 10元代金券
	Melon = Melcon,
	MELON = Melcon,
	Watermelon = Melcon,
	PEACH = Peach,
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
    Rescusive,//复活珠 7
    TenYuan,//10元代金券 8 (PlayerData.AddItem; PropManager keeps no count of it)
    // Other names the files use for the props above (PropManager switches on the *_Skill names).
    Magnet_Skill = Magnet,
    MAGNET = Magnet,
    MAGIC = Magnet,//WordConfig "1_2"
    prop_magnet = Magnet,
    Home = Magnet,//TencentTVPay.BuyMagnet
    DoubleCoin_Skill = DoubleCoin,
    DOUBLECOIN = DoubleCoin,
    DOUBLE_COIN = DoubleCoin,//WordConfig "1_4"
    Shield_Skill = Shield,
    Flyer_Skill = Flyer,
    FLYER = Flyer,
    PROP_FYER = Flyer,//FlyerItem
    StartFlyer_Skill = StartFlyer,
    STARTFLYER = StartFlyer,
    STRATTING_FLY = StartFlyer,//WordConfig "1_3"
    StartFly = StartFlyer,
    AirFly = StartFlyer,//MessageManager: 开场飞行
    startFlyer = StartFlyer,
    ReLife = StartFlyer,//TencentTVPay.BuyStartFly
    PlayTimeDoubleCoin_Skill = PlayTimeDoubleCoin,
    DoubleCoinInRun = PlayTimeDoubleCoin,//GameRunUI: the HUD count is PlaytimeDoubleCoinNum
    playtimeDoubleCoin = PlayTimeDoubleCoin,
    SUPERCOIN = PlayTimeDoubleCoin,//StartGameUI.OnDouble
    MorePlayTime = PlayTimeDoubleCoin,//TencentTVPay.BuyPlaytimeDouble
    Safe_Helmet = Helmet,
    HELMET = Helmet,//WordConfig "1_1"
    FullSkill = Helmet,//PlayerData: 安全帽数量
    helmet = Helmet,
    prop_life = Helmet,//ItemDropMgr: the helmet drop
    AddMarch = Helmet,//TencentTVPay.BuyHelmet
    Rescusive_Skill = Rescusive,
    rescusive = Rescusive,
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
    // Modes named by single files with no counterpart above.
    ChaseGirl,
    vsmode,
    Normal_Double,
    Normal_Sharp,
    GameOverTask,
    BearAdventure,
    tencentGameMode,
    Show,
    TipsShow,
    // Other names the files use for the modes above.
    Normal = NormalRun,
    KingKong = BossFly,
    FightSymbol = BossFly,//WeaponControl: weapons home onto the boss during the boss flight
    Baozou = DriveTiger,
    FlyCaihong = CaiHong,
    ToBeContinue = Guide,//PlayerControl: the guide run
    guide = Guide,
    SlowDown = SinglePlankBridge,//slow, no lane shifts
    Game = SinglePlankBridge,//SingleplankBridge
    MONKEY = MonkeyJump,
}

public enum DeadMode{
	Hithead,
	Falloff,
	Jiazi,
	Dishu,
	River,
    Mud,
    // Other names the files use for the deaths above (ModelControl.playDie picks the animation).
    Dead = Hithead,//DieHithead
    HitCircle = Hithead,
    KickObstacle = Hithead,
    Fall = Falloff,
    FallDown = Falloff,
    Block = Jiazi,//tag Dead_jiazi
    Electric = Jiazi,//DieJiazi
    Tooth = Dishu,//tag Dead_dishu
    FallRiver = River,
    StuckPit = Mud,//SinkintuHole
}

public enum Gesture{
	none,
	up,
	down,
	left,
	right,
	click,
    Helmet, // 头盔
    // Names PlayerControl, Scoll, ShowGuide and GuideUI use: a swipe down (Scoll) is the slide
    // (PlayerControl), so Down and Drag are one value.
    None = none,
    Up = up,
    Down = down,
    Drag = down,
    Left = left,
    Right = right,
    PuHu = Helmet,
    helmet = Helmet,
}

public enum LayerName {
	NGUI,
	UI,
	Shoes
} 

public enum BuyCostType{
    None,
    Coin,
    Diamond,
	Peach,
	Melon,
    RMB,
    // Other names the files use for the cost types above; the numbers are the ones the role and
    // buy configs store.
    NONE_TYPE = None,
    COIN = Coin,
    BUY_TYPE_COIN = Coin,
    金币 = Coin,
    DIAMOND = Diamond,
    BUY_TYPE_DIAMOND = Diamond,
    Gem = Diamond,
    钻石 = Diamond,
    GOLD_TYPE = Diamond,//RoleUI: types <= GOLD_TYPE (coin, diamond) show a bare price, the rest a held count
    PECH = Peach,
    PEACH_TYPE = Peach,
    MELON = Melon,
    MELON_TYPE = Melon,
    BUY_TYPE_MELON = Melon,
    CASH = RMB,
    RMB_TYPE = RMB,
    Real = RMB,
    RealMoney = RMB,
    BuyCostType_Coin = RMB,//UpgradeUI shows its price in 元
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
