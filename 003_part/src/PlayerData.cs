/*
 * Holds the player's persistent counters and currencies and acts as the target for purchase,
 * revive and navigation callbacks. Awake publishes the instance in the static self and then loads
 * the PlayerPrefs-backed counters through Read. Coin, Diamond, Melon and Peach are static
 * properties that decode their PlayerPrefs string on every read and encode it again on every
 * write. Per-run values are reset by Init and InitUseItemsNum. The item-bought count for a run is
 * derived from the snapshot taken by SetBeforeItemsNum, the use counters and the counts at the end
 * of the run.
 */
using System;
using System.Collections.Generic;
using LitJson;
using BearCommon;
using UnityEngine;

public class PlayerData : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. Other components and several methods here (AddItem, onBuyItemPackge) reach
    /// this object through it, so it is null until Awake has run.
    /// </summary>
    public static PlayerData self;
    public bool isMusic;//音效配置
    public int deadNum = 0;
    public int singleSurvivalCount = 0;//单机模式下的复活次数统计
    public bool isGuide = false;
    /// <summary>
    /// Sized in Awake and zeroed by Init. The persisted per-item use counts go through PlayerPrefs
    /// keys in UseItem and GetItemUsed, not through this array.
    /// </summary>
    private int[] itemUsed;
    public int apple = 0;
    public int level = 0;
    public int exp = 0;
    private int attackObstacleNum = 0;
    private int slideObstacleNum = 0;
    private int playtime = 0;
    private int defeatBoss = 0;
    private int lotteryNum = 0;
    private int doLotteryNum = 0;
    /// <summary>
    /// GetItemName indexes this table as (int)type - 1, so the ItemType value 1 maps to the first
    /// entry.
    /// </summary>
    private string[] ItemNames = { "安全帽", "吸铁石", "双倍金币", "滑翔机", "吉吉国王", "金币", "钻石", "兑换碎片", "抽奖卷", "角色", "Boss", "开场飞行", "双倍金币", "游戏次数", "跳过障碍", "滑过障碍", "复活币", "10元代金券", "西瓜", "桃子" };

    public int beforeStartFlyerNum = 0;
    public int beforeMangnetNum = 0;
    public int beforeHelmetNum = 0;
    public int beforeDoubleCoinNum = 0;
    public int useStartFlyerNum = 0;
    public int useMangnetNum = 0;
    public int useHelmetNum = 0;
    public int useDoubleCoinNum = 0;
    public int buyStartFlyerNum = 0;
    public int buyMangnetNum = 0;
    public int buyHelmetNum = 0;
    public int buyDoubleCoinNum = 0;

    /// <summary>
    /// A UTC start-of-game timestamp according to its own comment. Nothing in this class assigns
    /// it.
    /// </summary>
    public int gameStartTimeSpan = 0;       //游戏开始的时间戳 UTC时间，国际标准时间
    public string uid = "";

    public int awardDis = 0;    //奖励的坐标
    public int awardCount = 0;  //奖励的数量
    public int susuivalCount = 0; //本场次的复活次数

    /// <summary>
    /// It is not allocated here, so InitGameDistances and SetGameDistances need it to have been
    /// assigned already, for example by serialization.
    /// </summary>
    public List<int> gameDistances;

    public void InitGameDistances()
    {
        this.gameDistances.Clear();
    }

    public void SetGameDistances(int distance)
    {
        this.gameDistances.Add(distance);
    }

    public ResurrectionAwardType resuAwardType;
    /// <summary>
    /// These four statics cache the last value read or written through Coin, Melon, Peach and
    /// Diamond. The properties always re-read PlayerPrefs, so these fields can go stale.
    /// </summary>
    public static int totalPeach = 0;
    public static int totalMelon = 0;
    public static int totalCoin = 0;
    public static int diamond = 0;

    private int redEnvelope = 0;

    public void SetBeforeItemsNum()
    {
        // Snapshot of the prop counts at the start of the run. SetBuyItemsNum subtracts these
        // values at the end of the run.
        beforeStartFlyerNum = PropManager.self.GetPropNum(PropType.StartFlyer);
        beforeMangnetNum = PropManager.magnetNum;
        beforeHelmetNum = PropManager.helmetNum;
        beforeDoubleCoinNum = PropManager.PlaytimeDoubleCoinNum;
    }

    /// <summary>
    /// 统计比赛开始时，物品数量，后面统计对局过程中的道具使用数量
    /// </summary>
    public void InitUseItemsNum()
    {
        useStartFlyerNum = 0;
        useMangnetNum = 0;
        useHelmetNum = 0;
        useDoubleCoinNum = 0;
    }

    /// <summary>
    /// 统计比赛结束时，物品数量，结合之前的
    /// </summary>
    public void SetBuyItemsNum()
    {
        //比赛内购买物品数量 = 剩余道具数量 +　对局过程中使用的道具数量 - 比赛开始时　道具数量
        buyStartFlyerNum = PropManager.self.GetPropNum(PropType.StartFlyer) + useStartFlyerNum - beforeStartFlyerNum;
        // Worked example: 2 magnets at the start, 1 used during the run and 3 left at the end
        // gives 3 + 1 - 2 = 2 bought. The result is only right if SetBeforeItemsNum and
        // InitUseItemsNum ran at the start of this same run.
        buyMangnetNum = PropManager.magnetNum + useMangnetNum - beforeMangnetNum;
        buyHelmetNum = PropManager.helmetNum + useHelmetNum - beforeHelmetNum;
        buyDoubleCoinNum = PropManager.PlaytimeDoubleCoinNum + useDoubleCoinNum - beforeDoubleCoinNum;
    }

    void Awake()
    {
        self = this;
        // Allocated before Read so that Init can loop over it. Read also needs
        // PaymentManagerDemo.instance to exist already for the music setting.
        itemUsed = new int[18];
        Read();
    }

    /// <summary>
    /// Returns how many of the current resurrection reward to give, and may roll a new reward. The
    /// pet branch returns 0 after placing awardDis at the SDK's firstPackageDis. Otherwise a new
    /// reward is rolled only when the player has reached or passed awardDis, or the last reward was
    /// a Cup. If neither holds, the stored awardCount is returned unchanged.
    /// </summary>
    public int getResurrectionAward(bool isAwardCup=true)//根据距离给出奖励距离和奖励类型
    {
        //上一次距离小于本次距离,重置坐标,重置奖励类型,重置奖励数量
        if (!PetEggManager.GetInstance().isGotPet(4) && !PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
        {
            resuAwardType = ResurrectionAwardType.Pet;
            awardDis = PlatformSDKManager.instance.aldeniaSdk.firstPackageDis;
            return 0;
        }
        else
        {
            if (awardDis <= Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameDistance()) || resuAwardType == ResurrectionAwardType.Cup)
            {
                // Worked example: at a distance of 1234.7 the floor is 1234, so the next reward
                // point falls between 2034 and 2233, because the integer Random.Range excludes its
                // maximum.
                awardDis = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameDistance()) + UnityEngine.Random.Range(800, 1000);
                // The integer Random.Range excludes its maximum, so this yields 1 to 5 when
                // isAwardCup is true and 1 to 4 when it is false, which excludes the value 5.
                int awardType = UnityEngine.Random.Range(1, isAwardCup?6:5);
                resuAwardType = (ResurrectionAwardType)awardType;
                // Cleared first, so a type with no case, and the Cup type, both yield 0.
                awardCount = 0;
                //设置奖励数量.
                switch (resuAwardType)
                {
                    case ResurrectionAwardType.Props:
                        // The roll is 0 to 99. Rolls 0 to 50 give 1, 51 to 85 give 2 and 86 to 99
                        // give 3, so a roll of 60 gives 2.
                        int propCount = UnityEngine.Random.Range(0, 100);
                        if (propCount <= 50)//50%的概率获得一个道具
                        {
                            awardCount = 1;
                        }
                        else if (propCount <= 85)//35%的概率
                        {
                            awardCount = 2;
                        }
                        else awardCount = 3;//15%的概率
                        break;
                    case ResurrectionAwardType.Coin:
                        // This gives 500 to 999 coins.
                        awardCount = UnityEngine.Random.Range(500, 1000);
                        break;
                    case ResurrectionAwardType.Box:
                        awardCount = 3;
                        break;
                    case ResurrectionAwardType.PetFood:
                        // The roll is 0 to 99. Rolls 0 to 70 give 1 pet food and 71 to 99 give 2.
                        int foodCount = UnityEngine.Random.Range(0, 100);
                        if (foodCount <= 70) //70%的概率获得１个萌宠食物
                        {
                            awardCount = 1;
                        }
                        else awardCount = 2;//30%的概率获得２个萌宠食物
                        break;
                    case ResurrectionAwardType.Cup:
                        awardCount = 0;
                        break;
                    default:
                        break;
                }
            }
        }
        return awardCount;
    }

    //超值购买礼包成功回调函数
    public void onSuperPackge()
    {
        PropManager.self.AddPropNum(PropType.FullSkill, 6);
        PropManager.self.AddPropNum(PropType.Magnet, 6);
        PropManager.self.AddPropNum(PropType.DoubleCoin, 3);
    }
    //购买道具礼包成功回调函数 
    public void onBuyItemPackge()
    {
        PropManager.self.AddPropNum(PropType.FullSkill, 5);
        PropManager.self.AddPropNum(PropType.Magnet, 2);
        self.AddDiamond(30);
    }
    //购买金宝箱成功回调函数
    public void onBuyGoldBoxSuccess()
    {
    }
    //购买一次抽奖成功回调函数
    public void onBuyLotterySuccess()
    {
        // SendMessage with DontRequireReceiver does nothing if the panel has no StartLottery
        // handler, rather than raising an error.
        UIManager.self.LotteryUI.SendMessage("StartLottery", SendMessageOptions.DontRequireReceiver);
    }
    //购买萌宠成功回调函数
    public void onBuyFairySuccess(int id)
    {
        UIManager.self.FairyInfoUI.SendMessage("onBuyPetSuccess", id, SendMessageOptions.DontRequireReceiver);
    }
    //购买删除萌宠回调函数
    public void onBuyDelteFairySuccess()
    {
        UIManager.self.FairyInfoUI.SendMessage("StartDeleteFairy", SendMessageOptions.DontRequireReceiver);
    }
    //购买双倍金币成功回调函数 
    public void onBuyDoubleCoinSuccess()
    {
        Debug.Log("onBuyDoubleCoinSuccess");
        PropManager.self.AddPropNum(PropType.DoubleCoin, 1);
    }
    //购买滑翔机成功回调函数 
    public void onBuyFlySuccess()
    {
        Debug.Log("onBuyFlySuccess");
        PropManager.self.AddPropNum(PropType.StartFlyer, 1);
    }
    //购买磁铁成功回调函数
    public void onBuyMagnetSuccess()
    {
        Debug.Log("onBuyMagnetSuccess");
        PropManager.self.AddPropNum(PropType.Magnet, 1);
    }
    //购买头盔成功回调函数
    public void onBuyHelmetSuccess()
    {
        Debug.Log("onBuyHelmetSuccess");
        PropManager.self.AddPropNum(PropType.FullSkill, 1);
    }
    //购买一个角色成功回调函数
    public void onBuyRoleSuccess(int roleIndex)
    {
        Debug.Log("onBuyRoleSuccess:" + roleIndex);
        // The role is recorded as bought first. It becomes the current role only when the
        // limited-gift panel is not showing. Life, the role UI, achievements and the death relay
        // then follow in that order.
        RoleManager.self.BuyRole(roleIndex);
        if ((LimitGift.instance != null && LimitGift.instance.gameObject.activeInHierarchy))
        {
            //如果当前是她限时礼包界面，在成功购买之后，在这里，先换人，不要切换到该角色吧
        }
        else
            RoleManager.self.roleId = roleIndex;
        RoleManager.self.UpCurLife(roleIndex);
        UIManager.self.RoleUI.SendMessage("UpdateNodes", SendMessageOptions.DontRequireReceiver);
        UIManager.self.RoleUI.SendMessage("UpdateInfoBoard", SendMessageOptions.DontRequireReceiver);
        if (! (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel))
            AchievementManager.self.getNewRole();
        // When the purchase came from the death relay screen, the flag is cleared before OnSure so
        // this confirmation path runs once per purchase.
        if (DeathRelayManager.instance.isDeathUIBuyRole && DeathrelayUI.instance != null && DeathrelayUI.instance.gameObject.activeInHierarchy)
        {
            DeathRelayManager.instance.isDeathUIBuyRole = false;
            UIManager.self.showAlertTip("购买该角色成功", 3.3f);
            DeathrelayUI.instance.OnSure();
        }
    }

    //跳转排行榜
    public void openGameCenter()
    {
        Debug.Log("openGameCenter");
        UIManager.self.gameCenterUI.show();
    }
    //跳转道具商城
    public void openPropShop()
    {
        Debug.Log("openPropShop");
        UIManager.self.ShowPanel(UIManager.self.PropUI, true);

    }
    public void hidePropShop()
    {
        Debug.Log("hidePropShop");
        UIManager.self.ShowPanel(UIManager.self.PropUI, false);
    }

    //跳转金币商城
    public void openChargePage()
    {
        Debug.Log("openChargePage");
        UIManager.self.ShowPanel(UIManager.self.CoinShopUI, true);
    }

    //兑换页面
    public void openExchangePage()
    {
        SDKLinkUIManager.instance.showExchangeBanner(1, 1);
    }
    //比赛排名情况
    public void opendGameCenter()
    {
        PlatformSDKManager.instance.aldeniaSdk.openOldRank(getTicketStr(), "normal", "");
    }


    string getTicketStr()
    {
        string ticketStr = "";
        int ticket5 = ItemDropMgr.GetTicket(5);
        int ticket15 = ItemDropMgr.GetTicket(15);
        int ticket30 = ItemDropMgr.GetTicket(30);
        // Worked example: with ticket counts 2, 0 and 1 this builds "5_2,15_0,30_1".
        ticketStr = "5_" + ticket5 + ",15_" + ticket15 + ",30_" + ticket30;
        return ticketStr;
    }


    //复活成功后回调函数
    public void onSusuivalSuccuss()
    {
        Debug.Log("onSusuivalSuccuss");
        System.GC.Collect();
        // In the 360 rank mode the revive is charged against the remaining revive allowance.
        // Otherwise it counts toward the lifetime single-player revive total. The per-run
        // susuivalCount increases in both cases.
        if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
        {
            Rank360PropInfo.self.haveReviveTime--;
            ///360比赛需要在这里减去对应次数
        }
        else
            singleSurvivalCount++;//单机模式下统计复活次数
        UIManager.self.ShowPanel(UIManager.self.RescurrectionUI, false);
        BearUIManager.getInstance().mInf.SurrectionPlayer();
        self.susuivalCount++;//本场次的复活次数
    }
    //复活取消后回调函数
    public void onSusuivalFault()
    {
    }
    //全技能满级回调函数
    public void fullSkill()
    {
        Debug.Log("fullSkill");
        RoleManager.self.UpCurLifeMax(RoleManager.self.roleId);
    }
    //角色升级
    public void levelUp(int targetLevel)
    {
        Debug.Log("levelUp");
        RoleManager.self.UpCurLife(RoleManager.self.roleId);
    }
    //初始化操作
    public void Init()
    {
        // Resets only the per-run values. deadNum, playtime and the other persisted counters keep
        // their values.
        for (int i = 0; i < itemUsed.Length; i++)
            itemUsed[i] = 0;
        attackObstacleNum = 0;
        slideObstacleNum = 0;
        susuivalCount = 0;
    }

    #region 读取解密本地游戏数据
    //读取本地游戏数据信息
    private void Read()
    {
        deadNum = PlayerPrefs.GetInt("deadNum", 0);
        apple = PlayerPrefs.GetInt("apple", 0);
        level = PlayerPrefs.GetInt("level", 0);
        exp = PlayerPrefs.GetInt("exp", 0);
        playtime = PlayerPrefs.GetInt("playtime", 0);
        defeatBoss = PlayerPrefs.GetInt("defeatBoss", 0);
        lotteryNum = PlayerPrefs.GetInt("lotteryNum", 10);
        doLotteryNum = PlayerPrefs.GetInt("doLotteryNum", 0);
        // The stored flag is inverted here: a missing key or 0 reads as isGuide true, and any
        // other stored value reads as false.
        isGuide = PlayerPrefs.GetInt("isGuide", 0) == 0;

        isMusic =PaymentManagerDemo.instance.paymentSdk.isMusic();
    }
    #endregion
    //游戏死亡的次数l
    public void AddDeadNum()
    {
        deadNum++;
        // Each counter in this group is written to PlayerPrefs as soon as it changes, so its value
        // survives a restart without a separate save step.
        PlayerPrefs.SetInt("deadNum", deadNum);
    }
    //游戏游戏时间的统计
    public void AddPlayTime()
    {
        playtime++;
        PlayerPrefs.SetInt("playtime", playtime);
    }
    public int GetPlayTime()
    {
        return playtime;
    }
    public void DeletePlayTime()
    {
        // Only the stored key is removed. The in-memory playtime keeps its value until the next
        // Read.
        PlayerPrefs.DeleteKey("playtime");
    }
    //抽奖次数
    public void AddLotteryNum(int num)
    {
        // A negative num lowers the count. No bounds are applied.
        lotteryNum += num;
        PlayerPrefs.SetInt("lotteryNum", lotteryNum);
    }
    public int GetLotteryNum()
    {
        return lotteryNum;
    }
    //已抽奖次数
    public void AddDoLotteryNum()
    {
        doLotteryNum++;
        PlayerPrefs.SetInt("doLotteryNum", doLotteryNum);
    }
    public int GetDoLotteryNum()
    {
        return doLotteryNum;
    }
    public void DeleteDoLotteryNum()
    {
        PlayerPrefs.DeleteKey("doLotteryNum");
    }
    //击败Boss次数
    public void AddDefeatBoss()
    {
        defeatBoss++;
        PlayerPrefs.SetInt("defeatBoss", defeatBoss);
    }
    public int GetDefeatBoss()
    {
        return defeatBoss;
    }
    public void DeleteDefeatBoss()
    {
        PlayerPrefs.DeleteKey("defeatBoss");
    }
    //移除障碍积分操作
    public void AddSlideObstacle()
    {
        slideObstacleNum++;
    }
    public int GetSlideObstacle()
    {
        return slideObstacleNum;
    }
    public void DeleteSlideObstacle()
    {
        // The slide counter is memory-only, so resetting the field clears it.
        slideObstacleNum = 0;
    }
    public void AddPeach(int num)
    {
        // The compound assignment runs the Peach getter and then its setter, so every call decodes
        // the stored value once and encodes it once.
        Peach += num;
    }

    public void AddMelon(int num)
    {
        Melon += num;
    }

    public void AddCoin(int num)
    {
        Coin += num;
    }

    public void AddDiamond(int num)
    {
        // Goes through the Diamond setter, so each call also dispatches an ItemCountChangedEvent.
        Diamond += num;
    }
    //全角色解锁的作弊符实现调用函数
    public void GiveAllRoles()
    {
        // Role indices 1 to 7 are checked. Each locked one goes through onBuyRoleSuccess, so it
        // gets the same side effects as a real purchase, including switching the current role when
        // the limited-gift panel is not showing.
        for (int i = 1; i < 8; i++)
        {
            if (!RoleManager.self.IsRoleUnlock(i)) self.onBuyRoleSuccess(i);
        }
        if (UIManager.self.RoleUI != null && UIManager.self.RoleUI.activeSelf) RoleUI.self.UpdateNodes();
    }
    //红包弹框次数相关代码    
    public int RedEnvelopeCount
    {
        get
        {
            // The getter re-reads the stored value on every access, so the redEnvelope field only
            // mirrors the last read or write.
            redEnvelope = PlayerUtils.GetInt("RedEnvelopeCount", 0);
            return redEnvelope;
        }
        set
        {
            Debug.Log("RedEnvelopeCount" + value);
            redEnvelope = value;
            PlayerUtils.Save("RedEnvelopeCount", redEnvelope);
        }
    }
    public int GetRedEnvelope()
    {
        return RedEnvelopeCount;
    }
    public void AddRedEnvelope(int count)
    {
        // This reads through the getter and writes through the setter, so the sum is saved at
        // once.
        RedEnvelopeCount += count;
    }
    //苹果
    public void AddApple(int num)
    {
        apple += num;
        PlayerPrefs.SetInt("apple", apple);
    }
    //金币
    public static int Coin
    {
        get
        {
            // The default is the encoded form of "1000", so a new player reads 1000 coins.
            // int.Parse throws if the decoded text is not a number.
            totalCoin = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("coinReg", MD5Code.Encode("1000"))));
            return totalCoin;
        }
        set
        {
            Debug.Log("Coinvalue" + value);
            totalCoin = value;
            PlayerPrefs.SetString("coinReg", MD5Code.Encode(totalCoin.ToString()));
            // Every write, including each AddCoin, notifies listeners through this event.
            GameEventDispatcher.dispatcherEvent(null, new ItemCountChangedEvent(2));//item id 2: coins
        }
    }
    //钻石
    public static int Diamond
    {
        get
        {
            // A new player starts with 20 diamonds, because the default is the encoded form of
            // "20".
            diamond = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("diamondReg", MD5Code.Encode("20"))));
            return diamond;
        }
        set
        {
            diamond = value;
            PlayerPrefs.SetString("diamondReg", MD5Code.Encode(diamond.ToString()));
            GameEventDispatcher.dispatcherEvent(null, new ItemCountChangedEvent(3));//item id 3: diamonds
        }
    }
    //西瓜
    public static int Melon
    {
        get
        {
            totalMelon = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("melonReg", MD5Code.Encode("0"))));
            return totalMelon;
        }
        set
        {
            totalMelon = value;
            // Unlike Coin and Diamond, the Melon and Peach setters dispatch no count-changed
            // event.
            PlayerPrefs.SetString("melonReg", MD5Code.Encode(totalMelon.ToString()));
        }
    }
    //桃子》
    public static int Peach
    {
        get
        {
            totalPeach = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("peachReg", MD5Code.Encode("0"))));
            return totalPeach;
        }
        set
        {
            totalPeach = value;
            PlayerPrefs.SetString("peachReg", MD5Code.Encode(totalPeach.ToString()));
        }
    }

    void SaveMoney()
    {
    }

    void Update()
    {
        // Runs every frame, so a change to isMusic takes effect on the next frame with no further
        // call.
        MusicManager.self.audio.volume = isMusic ? 1 : 0;
    }

    public void AddItemForSDK(int itemId, int itemNum)
    {
        Debug.Log("AddItemForSDK____itemId:" + itemId + ",itemNum:"+itemNum);
        // The SDK's integer id is cast straight to ItemType, so it has to match the enum's numeric
        // values. AddItem ignores an unmatched id because of its empty default case.
        AddItem((ItemType)itemId, itemNum);
    }

    //游戏中道具加成的方法
    public void AddItem(ItemType type,int num)
    {
        switch (type)
        {
            case ItemType.HelmetType://安全帽数量
                PropManager.self.AddPropNum(PropType.FullSkill, num);
                break;
            case ItemType.GoldenCoinType://金币数量
                PlayerData.self.AddCoin(num);
                break;
            case ItemType.Gem2Type://钻石数量
                PlayerData.self.AddDiamond(num);
                break;
            case ItemType.DiamondType:
                PropManager.self.AddPropNum(PropType.DoubleCoin, num);
                break;
            case ItemType.FlyType://滑翔机数量
                PropManager.self.AddPropNum(PropType.StartFlyer, num);
                break;
            case ItemType.MissCoinBoxType:
                PropManager.self.AddPropNum(PropType.TenYuan, num);//10元代金券
                break;
            case ItemType.MissPotatoType:
                PlayerData.self.AddApple(num);
                break;
            case ItemType.MagnetType:
                PropManager.self.AddPropNum(PropType.Magnet, 1);
                break;
            case ItemType.GoldBoxType:
                ItemDropMgr.SetTicket(15, ItemDropMgr.GetTicket(15) + 1);//添加一张抽奖券,【超级大宝箱】.暂时用15代替30.
                break;
            case ItemType.Melon://获得一个西瓜.全局只有一个.超大宝箱获得.
                ItemDropMgr.SetMelon(ItemDropMgr.GetMelon() + num);
                break;
            case ItemType.Peach://获得一个桃子.全局只有一个..超大宝箱获得.
                ItemDropMgr.SetPeach(ItemDropMgr.GetPeach() + 1);
                break;
            default: break;

        }
    }

    public void AttackObstacle(ItemType type=ItemType.ObstacleType)
    {
        attackObstacleNum++;
    }

    public int GetAttackObstacle(ItemType type)
    {
        return attackObstacleNum;
    }

    public void UseItem(ItemType type, int num = 1)
    {
        int used = GetItemUsed(type);
        used += num;

        // Concatenating an enum uses its name, so the key takes the form "itemUsedHelmetType".
        // This count is persisted, unlike the per-run use counters.
        PlayerPrefs.SetInt("itemUsed" + type, used);
    }

    public int GetItemUsed(ItemType type)
    {
        return PlayerPrefs.GetInt("itemUsed" + type, 0);
    }

    public void DeleteUseItem(ItemType type)
    {
        PlayerPrefs.DeleteKey("itemUsed" + type);
    }

    public void BuyItem(ItemType type)
    {
        // Each call adds exactly one, whatever the quantity bought.
        int buyed = PlayerPrefs.GetInt("buyItem" + type, 0);
        buyed++;
        PlayerPrefs.SetInt("buyItem" + type, buyed);
    }


    public int GetBuyItemNum(ItemType type)
    {
        return PlayerPrefs.GetInt("buyItem" + type, 0);
    }

    public void DeleteBuyItem(ItemType type)
    {
        PlayerPrefs.DeleteKey("buyItem" + type);
    }

    public string GetItemName(ItemType type)
    {
        Debug.Log(type);
        // Throws IndexOutOfRangeException for a type value of 0 or below, or above 20.
        return ItemNames[(int)type - 1];
    }

    private int GetHighestScore()
    {
        string defaultData = "1_1_0";
        // Each rank entry is split on '_', and the score is its third field. The default "1_1_0"
        // gives 0.
        string[] data = PlayerPrefs.GetString("rank1", defaultData).Split('_');
        string score = data[2];
        return int.Parse(score);
    }

    public bool isSellPayment()
    {
        // Both values are stored as encoded strings. The default last day of -1 never equals a day
        // of the month, so the first call always counts as a new login day.
        int totalDay = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("totalLoginDayReg", MD5Code.Encode("0"))));
        int lastDay = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("lastLoginDayReg", MD5Code.Encode("-1"))));
        // Only DateTime.Now.Day, the day of the month, is compared. A change from 5 to 6 adds one
        // login day.
        if (lastDay != System.DateTime.Now.Day)
        {
            lastDay = System.DateTime.Now.Day;
            totalDay++;
        }
        // Both values are written back on every call, including calls on the same day, so this
        // method has a side effect and is not a pure check.
        PlayerPrefs.SetString("lastLoginDayReg", MD5Code.Encode(lastDay.ToString()));
        PlayerPrefs.SetString("totalLoginDayReg", MD5Code.Encode(totalDay.ToString()));
        //判断条件：登陆天数>=2天，并且没有在CMTsDKManager中设置为购买的
        return totalDay >= 2 && PaymentManagerDemo.instance.paymentSdk.TotalPrice == 0;
    }

    #region 鞋子
    //PlayerPrefs keys: a shoe's unlock flag and level (+shoe id), the one pickup of a locked shoe on
    //the road (+role id), and the daily counts of the red packet and role lottery (+date)
    public const string PlayerPrefs_ShoesUnlock = "ShoesUnlock_";
    public const string PlayerPrefs_ShoesLevel = "ShoesLevel_";
    public const string PlayerPrefs_ShoesShowOnce = "ShoesShowOnce_";
    public const string PlayerPrefs_RedPacket = "RedPacketOpenCount_";
    public const string PlayerPrefs_Lottery = "RoleLotteryCount_";

    /// <summary>
    /// Name of the shoe model a role model carries as its child.
    /// </summary>
    public static string transShoesName = "shoes";

    public bool IsShoesUnlock(int id)
    {
        return PlayerPrefs.GetInt(PlayerPrefs_ShoesUnlock + id, 0) == 1;
    }

    public void SetShoesUnlock(int id)
    {
        PlayerPrefs.SetInt(PlayerPrefs_ShoesUnlock + id, 1);
    }

    /// <summary>
    /// Shoe ids run from 0 to the number of shoes in ShoesConfig - 1.
    /// </summary>
    public bool IsShoesAllUnlock()
    {
        int count = ShoesUI.GetShoesCount();
        // Returns false at the first locked id. An empty configuration gives true.
        for (int i = 0; i < count; i++)
        {
            if (!IsShoesUnlock(i))
                return false;
        }
        return true;
    }

    /// <summary>
    /// A shoe starts at level 0 (its ShoesUpgradeConfig row curLevel 0) and goes up to its upgradeLevelMax.
    /// </summary>
    public int GetShoesLevel(int id)
    {
        return PlayerPrefs.GetInt(PlayerPrefs_ShoesLevel + id, 0);
    }

    public void SetShoesLevel(int id, int level)
    {
        PlayerPrefs.SetInt(PlayerPrefs_ShoesLevel + id, level);
    }

    /// <summary>
    /// A copy of prefab under parent, placed at the parent's origin, in the parent's layer.
    /// </summary>
    public static GameObject Generate(GameObject prefab, Transform parent)
    {
        // The copy's transform is reset relative to parent. Only the root's layer is changed, and
        // child objects keep the prefab's layers.
        GameObject go = Instantiate(prefab) as GameObject;
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        go.transform.localRotation = Quaternion.identity;
        go.transform.localScale = Vector3.one;
        go.layer = parent.gameObject.layer;
        return go;
    }

    /// <summary>
    /// A copy of the prefab at Resources/resPath; null if there is none.
    /// </summary>
    public static GameObject Generate(string resPath)
    {
        GameObject prefab = Resources.Load(resPath, typeof(GameObject)) as GameObject;
        if (prefab == null)
        {
            Debug.LogError("PlayerData.Generate: no prefab " + resPath);
            return null;
        }
        // Resources.Load with a type filter returns null for a missing path or a non-GameObject
        // asset. The error is logged, and the caller gets null.
        return Instantiate(prefab) as GameObject;
    }

    /// <summary>
    /// Removes every child of parent at once (they are destroyed at the end of the frame).
    /// </summary>
    public static void Clear(Transform parent)
    {
        // Iterates backwards over the children. Each child is detached first, so childCount drops
        // at once even though Destroy only takes effect at the end of the frame.
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            Transform child = parent.GetChild(i);
            child.parent = null;
            Destroy(child.gameObject);
        }
    }
    #endregion

    public string ConvertItemTypeToItemId(ItemType type)
    {
        switch (type)
        {
            case ItemType.MissPotatoType:
                return "9";
            case ItemType.GoldenCoinType:
                return "2";
            case ItemType.GoldBoxType:
                return "18";
            case ItemType.Gem2Type:
                return "3";
            case ItemType.DiamondType:
                return "1_4";//新物品数据中没有双倍，这里暂时用其他的代替
            case ItemType.HelmetType:
                return "1_1";
            case ItemType.MagnetType:
                return "1_2";
            case ItemType.Melon:
                return "19";
            case ItemType.Peach:
                return "20";
            case ItemType.FlyType:
                return "1_3";
            default:
                // Types with no mapping get an empty string.
                return "";
        }
    }
}
