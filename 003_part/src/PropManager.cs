/*
 * Holds the player's prop counts and runs the timed effects that props start during play. Helmet,
 * magnet, double coin, start flyer and play-time double coin counts sit in static fields mirrored
 * in PlayerPrefs by properties that choose one of two key sets by is360RankPkModel, while flyer,
 * shield and rescusiveNum counts stay in memory. The Use methods check counts and per-round caps
 * before starting an effect. StartMagnet, StartDoubleCoin and StartFlyer stop one another because
 * they share propTimer. Update advances that timer and the helmet timer only in CollectState, and
 * DisableAll stops the effects and clears per-run state.
 */
using UnityEngine;

/// <summary>
/// 道具管理器
/// usedHelmetNum: 已经使用的头盔数量
/// </summary>
public class PropManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the last PropManager to wake is the one other methods reach through it.
    /// </summary>
    public static PropManager self;

    /// <summary>
    /// Upper bound for magnetLevel, doubleCoinLevel, flyerLevel and startflyerLevel, so CanUpProp
    /// and UpProp allow levels 0 through 5.
    /// </summary>
    public static int MaxPropLevel = 5;
    /// <summary>
    /// Base durations in seconds, because the timers compared with them add Time.deltaTime.
    /// GetHelmetTime and GetPropTime scale them by role and VIP bonuses.
    /// </summary>
    public static float MaxHelmetTime = 30;
    public static float MaxMagnetTime = 10;
    public static float MaxDoublecoinTime = 10;
    public static float MaxFlyerTime = 5;
    public static float MaxStartFlyerTime = 5;

    //吸铁石
    public bool isMagnet;
    public int magnetLevel = 0;
    //双倍金币
    public bool isDoubleCoin;
    public int doubleCoinLevel = 0;
    public bool isPlaytimeDoubleCoin = false;//游戏整时间双倍金币
    //护盾
    public bool isShield = false;
    //传送门
    public bool isFlyer;
    /// <summary>
    /// Adds whole seconds to the flyer duration in GetPropTime; for example, level 2 gives 5 + 2 =
    /// 7 seconds before any VIP bonus.
    /// </summary>
    public int flyerLevel = 0;
    public int startflyerLevel = 0;
    public bool isHelmet;
    public int rescusiveNum = 0;//救生圈数量

    /// <summary>
    /// Cached copies of persisted counts. Each matching property's getter reloads the field from
    /// PlayerPrefs, and its setter writes both the field and PlayerPrefs.
    /// </summary>
    public static int helmetNum;
    public static int startFlyerNum;
    public static int playtimeDoubleCoinNum;

    /// <summary>
    /// Seconds the current helmet has been on; it returns to 0 whenever the helmet stops.
    /// </summary>
    float helmetTimer = 0;
    static public int magnetNum;
    static public int doubleCoinNum;
    static public int shieldNum;
    /// <summary>
    /// Kept only in memory and cleared to 0 by Reset, like shieldNum.
    /// </summary>
    int flyerNum;
    int usedHelmetNum;//已经使用的头盔数量
    /// <summary>
    /// One elapsed-time counter shared by magnet, double coin and flyer; the Start and Stop methods
    /// for those props set it back to 0.
    /// </summary>
    float propTimer = 0;

    // true: 免费安全帽，不扣安全帽，但可以获得双倍金币； false：扣安全帽，不能获得双倍金币
    public bool isFreeHamlet = false;
    public bool isFlyAuto = true;
    public GameObject helmetParticle;

    void Awake()
    {
        // The singleton is assigned before ReadData, so the static counts are loaded before any
        // other script's Start can query them.
        self = this;
        ReadData();
    }

    /// <summary>
    /// Loads four persisted counts into their static fields through the property getters;
    /// doubleCoinNum is not loaded here.
    /// </summary>
    public void ReadData()
    {
        helmetNum = HelmetNum;
        magnetNum = MagnetNum;
        startFlyerNum = StartFlyerNum;
        playtimeDoubleCoinNum = PlaytimeDoubleCoinNum;
    }

    void Start()
    {
    }

    /// <summary>
    /// Clears per-run state. Unity also calls a method with this name in the editor when the
    /// component is reset, and DisableAll calls it after stopping the effects.
    /// </summary>
    void Reset()
    {
        // doubleCoinNum and shieldNum are static, so zeroing them changes the in-memory count for
        // every caller. The stored double coin count stays as it is until DoubleCoinNum is
        // written.
        doubleCoinNum = flyerNum = shieldNum = usedHelmetNum = 0;
        isMagnet = isDoubleCoin = isShield = isFlyer = false;
        // Gold rank players get play-time double coin for the run, and every other rank has it
        // cleared.
        if (AdvancedManager.instance.playerRank == PlayerRank.Gold)
        {
            isPlaytimeDoubleCoin = true;
        }
        else
        {
            isPlaytimeDoubleCoin = false;
        }
    }

    public GameObject getSkill(string type) { return null; }

    /// <summary>
    /// Maps numeric item ids to cached counts: 2 is magnet, 3 double coin, 4 flyer and 5 shield,
    /// and anything else returns 0. Unlike the enum overloads, it does not reload from PlayerPrefs.
    /// </summary>
    public int GetPropNum(int itemid)
    {
        switch (itemid)
        {
            case 2:
                return magnetNum;
            case 3:
                return doubleCoinNum;
            case 4:
                return flyerNum;
            case 5:
                return shieldNum;
            default:
                return 0;
        }
    }

    /// <summary>
    /// Each get decodes the PlayerPrefs string with MD5Code.Decode and runs int.Parse on it, so a
    /// stored value that is not an integer makes the read throw. When nothing is stored, the
    /// fallback passed to GetString is the encoded form of "1". A null PlatformSDKManager.instance
    /// selects the normal keys.
    /// </summary>
    public static int MagnetNum
    {
        get
        {
            if (PlatformSDKManager.instance != null && PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
                magnetNum = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Rank360magnetNumReg", MD5Code.Encode("1"))));
            else
                magnetNum = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("magnetNumReg", MD5Code.Encode("1"))));

            return magnetNum;
        }
        // Writes the static field first, then stores the encoded text under the key set chosen by
        // is360RankPkModel, so ranked and normal counts use separate keys. The setter dereferences
        // PlatformSDKManager.instance directly, so it needs that instance to exist.
        set
        {
            magnetNum = value;
            if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
                PlayerPrefs.SetString("Rank360magnetNumReg", MD5Code.Encode(magnetNum.ToString()));
            else
                PlayerPrefs.SetString("magnetNumReg", MD5Code.Encode(magnetNum.ToString()));
        }
    }
    /// <summary>
    /// Follows the same pattern as MagnetNum, with a fallback built from "0". The helmet Use
    /// methods decrement through this property, so each use is saved at once.
    /// </summary>
    public static int HelmetNum
    {
        get
        {
            if (PlatformSDKManager.instance != null && PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
                helmetNum = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Rank360helmetNumReg", MD5Code.Encode("0"))));
            else
                helmetNum = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("helmetNumReg", MD5Code.Encode("0"))));

            return helmetNum;
        }
        set
        {
            helmetNum = value;

            if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
                PlayerPrefs.SetString("Rank360helmetNumReg", MD5Code.Encode(helmetNum.ToString()));
            else
                PlayerPrefs.SetString("helmetNumReg", MD5Code.Encode(helmetNum.ToString()));
        }
    }
    public static int StartFlyerNum
    {
        get
        {
            if (PlatformSDKManager.instance != null && PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
                startFlyerNum = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Rank360startFlyerNumReg", MD5Code.Encode("1"))));
            else
                startFlyerNum = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("startFlyerNumReg", MD5Code.Encode("1"))));

            return startFlyerNum;
        }
        set
        {
            startFlyerNum = value;
            if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
                PlayerPrefs.SetString("Rank360startFlyerNumReg", MD5Code.Encode(startFlyerNum.ToString()));
            else
                PlayerPrefs.SetString("startFlyerNumReg", MD5Code.Encode(startFlyerNum.ToString()));
        }
    }
    /// <summary>
    /// Unlike the other persisted counts, this getter also dereferences PlatformSDKManager.instance
    /// without a null check, so reading it needs the SDK manager present.
    /// </summary>
    public static int DoubleCoinNum
    {
        get
        {
            if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
                doubleCoinNum = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Rank360doubleCoinNumReg", MD5Code.Encode("0"))));
            else
                doubleCoinNum = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("doubleCoinNumReg", MD5Code.Encode("0"))));

            return doubleCoinNum;
        }
        set
        {
            doubleCoinNum = value;
            if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
                PlayerPrefs.SetString("Rank360doubleCoinNumReg", MD5Code.Encode(doubleCoinNum.ToString()));
            else
                PlayerPrefs.SetString("doubleCoinNumReg", MD5Code.Encode(doubleCoinNum.ToString()));
        }
    }
    public static int PlaytimeDoubleCoinNum
    {
        get
        {
            if (PlatformSDKManager.instance != null && PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
                playtimeDoubleCoinNum = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("Rank360playtimeDoubleCoinNumReg", MD5Code.Encode("0"))));
            else
                playtimeDoubleCoinNum = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("playtimeDoubleCoinNumReg", MD5Code.Encode("0"))));

            return playtimeDoubleCoinNum;
        }
        set
        {
            playtimeDoubleCoinNum = value;
            if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
                PlayerPrefs.SetString("Rank360playtimeDoubleCoinNumReg", MD5Code.Encode(playtimeDoubleCoinNum.ToString()));
            else
                PlayerPrefs.SetString("playtimeDoubleCoinNumReg", MD5Code.Encode(playtimeDoubleCoinNum.ToString()));
        }
    }

    /// <summary>
    /// Enum-based lookup. Persisted props go through their properties and so reflect PlayerPrefs,
    /// while flyer and shield return in-memory fields. Any other type, Rescusive_Skill included,
    /// returns 0.
    /// </summary>
    public int GetPropNum(PropType type)
    {
        switch (type)
        {
            case PropType.Safe_Helmet:
                return HelmetNum;
            case PropType.Magnet_Skill:
                return MagnetNum;
            case PropType.DoubleCoin_Skill:
                return DoubleCoinNum;
            case PropType.Flyer_Skill:
                return flyerNum;
            case PropType.Shield_Skill:
                return shieldNum;
            case PropType.StartFlyer_Skill:
                return StartFlyerNum;
            case PropType.PlayTimeDoubleCoin_Skill:
                return PlaytimeDoubleCoinNum;
            default:
                return 0;
        }
    }
    /// <summary>
    /// Covers only magnet, double coin, start flyer and flyer; every other ItemType returns 0.
    /// </summary>
    public int GetPropNum(ItemType type)
    {
        switch (type)
        {
            case ItemType.Item_Magnet:
                return MagnetNum;
            case ItemType.Item_DoubleCoin:
                return DoubleCoinNum;
            case ItemType.Item_StartFlyer:
                return StartFlyerNum;
            case ItemType.Item_Flyer:
                return flyerNum;
        }
        return 0;
    }

    /// <summary>
    /// num may be negative, as UseMegnet passes -1. The compound assignment reads and then writes
    /// the property, so persisted props are saved immediately, while flyer, shield and rescusiveNum
    /// change only in memory.
    /// </summary>
    public void AddPropNum(PropType type, int num)
    {
        switch (type)
        {
            case PropType.Safe_Helmet:
                HelmetNum += num;
                break;
            case PropType.Magnet_Skill:
                MagnetNum += num;
                break;
            case PropType.DoubleCoin_Skill:
                DoubleCoinNum += num;
                break;
            case PropType.Flyer_Skill:
                flyerNum += num;
                break;
            case PropType.Shield_Skill:
                shieldNum += num;
                break;
            case PropType.StartFlyer_Skill:
                StartFlyerNum += num;
                break;
            case PropType.PlayTimeDoubleCoin_Skill:
                PlaytimeDoubleCoinNum += num;
                break;
            case PropType.Rescusive_Skill:
                rescusiveNum += num;
                break;
        }
    }

    //获取道具。
    public void GetProp(PropType type)
    {
        // Picking up a prop raises its cached count and turns its flag on directly. Unlike the
        // Start methods, it neither resets propTimer nor stops the other timed props. Other types
        // are ignored.
        switch (type)
        {
            case PropType.Magnet_Skill:
                // These increments touch only the static field, so the next MagnetNum or
                // DoubleCoinNum get replaces it with the stored value.
                magnetNum++;
                isMagnet = true;
                break;
            case PropType.DoubleCoin_Skill:
                doubleCoinNum++;
                isDoubleCoin = true;
                Debug.Log("Get Prop Double Coin!!!!");
                break;
            case PropType.Shield_Skill:
                shieldNum++;
                isShield = true;
                break;
            case PropType.Flyer_Skill:
                flyerNum++;
                isFlyer = true;
                break;
        }
    }

    /// <summary>
    /// Like GetProp, but it only counts and leaves the effect flags alone.
    /// </summary>
    public void CollectProp(PropType type)
    {
        switch (type)
        {
            case PropType.Magnet_Skill:
                magnetNum++;
                break;
            case PropType.DoubleCoin_Skill:
                doubleCoinNum++;
                break;
            case PropType.Shield_Skill:
                shieldNum++;
                break;
            case PropType.Flyer_Skill:
                flyerNum++;
                break;
        }
    }
    /// <summary>
    /// Runs only in CollectState, so the helmet timer and propTimer stand still in every other game
    /// state.
    /// </summary>
    void Update()
    {
        if (Master.gameState == GameState.CollectState)
        {
            if (isHelmet)
            {
                // Turned on here because the Use methods only set isHelmet; StopHelmet or
                // DestroyHelmet turns it off.
                if (!helmetParticle.activeSelf)
                    helmetParticle.SetActive(true);
                // A free helmet keeps its timer at 0, so it never expires by time and ends only
                // through DestroyHelmet or StopHelmet.
                if (isFreeHamlet)
                {
                    helmetTimer = 0;
                }
                else
                {
                    helmetTimer += Time.deltaTime;
                }
                // Example: with no role or VIP bonus, the helmet lasts the base 30 seconds and
                // stops on the first frame helmetTimer passes 30.
                if (helmetTimer > GetHelmetTime())
                {
                    StopHelmet();
                }
            }
            // The fairy helmet has no timer here; this block only keeps the shared particle
            // visible while it is on.
            if (FairyManager.self.isFairyHelmet)
            {
                if (!helmetParticle.activeSelf)
                    helmetParticle.SetActive(true);
            }
            // Each active flag adds deltaTime to the same propTimer and compares it with
            // GetPropTime, which picks the duration by checking double coin, then magnet, then
            // flyer.
            if (isDoubleCoin)
            {
                propTimer += Time.deltaTime;
                if (propTimer > GetPropTime())
                {
                    StopDoubleCoin();
                }
            }
            if (isMagnet)
            {
                propTimer += Time.deltaTime;
                if (propTimer > GetPropTime())
                {
                    StopMagnet();
                }
            }
            if (isFlyer)
            {
                propTimer += Time.deltaTime;
                if (propTimer > GetPropTime())
                {
                    StopFlyer();
                }
            }
        }
    }
    /// <summary>
    /// The multiplier starts at 1, adds 0.3 for roleId 5 plus the role's coin bonus, and then
    /// applies the VIP percentage unless is360RankPkModel is set. Example: roleId 5, coin bonus 0
    /// and VIP "20%" give 30 × 1.3 × 1.2 = 46.8 seconds. Without a "%" in the VIP string the result
    /// is 39.
    /// </summary>
    public float GetHelmetTime()
    {
        float freeT = 1f;
        if (RoleManager.self.roleId == 5)
        {
            freeT += 0.3f;
        }
        freeT += RoleManager.self.GetCoinAdd();
        if (!PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
        {
            // Substring drops the last character before float.Parse, so "20%" becomes 20 and a
            // factor of 1 + 20/100 = 1.2.
            if (VipManager.instance.getBuffPropTimeAdd().Contains("%"))
                return MaxHelmetTime * freeT * (1 + float.Parse(VipManager.instance.getBuffPropTimeAdd().Substring(0, VipManager.instance.getBuffPropTimeAdd().Length - 1)) / 100);
        }

        return MaxHelmetTime * freeT;
    }
    /// <summary>
    /// Elapsed fraction of the helmet time, rising from 0; for example, 15 seconds into a 30-second
    /// helmet gives 0.5.
    /// </summary>
    public float GetHelmetProgress()
    {
        return helmetTimer / GetHelmetTime();
    }
    /// <summary>
    /// Spends one magnet if the stored count is positive and the round limit allows it, then starts
    /// the magnet in BearUIManager and reports item 2 to the platform SDK. With none left, it saves
    /// gameState in preGameState, switches to ShopState, opens the prop shop and returns false.
    /// </summary>
    public bool UseMegnet()
    {
        if (self.GetPropNum(ItemType.Item_Magnet) > 0)
        {
            // In is360RankPkModel mode the limit is Rank360PropInfo.haveMagnetTime, which is
            // counted down once per use.
            if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
            {
                if (Rank360PropInfo.self.haveMagnetTime > 0)
                {
                    --Rank360PropInfo.self.haveMagnetTime;
                    PlayerData.self.useMangnetNum += 1;
                    self.AddPropNum(PropType.Magnet_Skill, -1);
                    BearUIManager.getInstance().mInf.StartMagnet();
                    PlatformSDKManager.instance.useItem(2);
                    return true;
                }
                else
                {
                    UIManager.self.showAlertTip("吸铁石每局限制使用10次", 3.3f);
                    return false;
                }
            }
            else
            {
                int a = 30;
                // When isjoinComptition is set, useMangnetNum is capped at 20; the 21st attempt
                // shows the tip and returns false without spending.
                if (PlatformSDKManager.instance.aldeniaSdk.isjoinComptition)
                {
                    a = 20;
                    if (PlayerData.self.useMangnetNum >= a)
                    {
                        UIManager.self.showAlertTip("此道具每局限制使用{x}次".Replace("{x}", a + ""), 3.3f);
                        return false;
                    }
                }
                PlayerData.self.useMangnetNum += 1;
                self.AddPropNum(PropType.Magnet_Skill, -1);
                BearUIManager.getInstance().mInf.StartMagnet();
                PlatformSDKManager.instance.useItem(2);
                return true;
            }
        }
        else
        {
            Master.preGameState = Master.gameState;
            Master.gameState = GameState.ShopState;
            PlayerData.self.openPropShop();
        }
        return false;
    }
    //使用护盾
    public bool UseSafeHelmet()
    {
        // Checks the cached helmetNum, which ReadData and every HelmetNum access refresh, then
        // decrements through HelmetNum so the store is updated. Success sets isHelmet, which
        // Update then times in CollectState.
        if (helmetNum > 0)
        {
            if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
            {
                // In is360RankPkModel mode, Rank360PropInfo.haveHelmetTime is the per-round
                // allowance, and the 20 or 30 cap below does not apply.
                if (Rank360PropInfo.self.haveHelmetTime > 0)
                {
                    --Rank360PropInfo.self.haveHelmetTime;
                    PlayerData.self.useHelmetNum += 1;
                    HelmetNum--;
                    usedHelmetNum++;
                    isHelmet = true;
                    PlayerData.self.UseItem(ItemType.Item_Prop, 1);
                    PlatformSDKManager.instance.useItem(1);
                    return true;
                }
                else
                {
                    UIManager.self.showAlertTip("安全帽每局限制使用10次", 3.3f);
                    return false;
                }
            }
            else
            {
                Debug.Log("PlayerData.self.useHelmetNum : " + PlayerData.self.useHelmetNum);
                // The cap on PlayerData.useHelmetNum is 30 normally and 20 when isjoinComptition
                // is set. For example, with 20 already used in a competition, the tip shows 20 and
                // no helmet is spent.
                int a = 30;
                if (PlatformSDKManager.instance.aldeniaSdk.isjoinComptition)
                    a = 20;
                if (PlayerData.self.useHelmetNum >= a)
                {
                    UIManager.self.showAlertTip("此道具每局限制使用{x}次".Replace("{x}", a + ""), 3.3f);
                    return false;
                }
                PlayerData.self.useHelmetNum += 1;
                HelmetNum--;
                usedHelmetNum++;
                isHelmet = true;
                PlayerData.self.UseItem(ItemType.Item_Prop, 1);
                PlatformSDKManager.instance.useItem(1);
                return true;
            }
        }
        else
        {
            Master.preGameState = Master.gameState;
            Master.gameState = GameState.ShopState;
            PlayerData.self.openPropShop();
            return false;
        }
    }

    /// <summary>
    /// Same checks and effects as UseSafeHelmet, except that with no helmets it shows a short
    /// purchase tip instead of opening the shop, leaving gameState unchanged.
    /// </summary>
    public bool UseSafeHelmetByDoubleTouch()
    {
        if (helmetNum > 0)
        {
            if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
            {
                if (Rank360PropInfo.self.haveHelmetTime > 0)
                {
                    --Rank360PropInfo.self.haveHelmetTime;
                    PlayerData.self.useHelmetNum += 1;
                 
                    HelmetNum--;
                    usedHelmetNum++;
                    isHelmet = true;
                    PlayerData.self.UseItem(ItemType.Item_Prop, 1);
                    PlatformSDKManager.instance.useItem(1);
                    return true;
                }
                else
                {
                    UIManager.self.showAlertTip("安全帽每局限制使用10次", 3.3f);
                    return false;
                }
            }
            else
            {
                Debug.Log("PlayerData.self.useHelmetNum : " + PlayerData.self.useHelmetNum);
                int a = 30;
                if (PlatformSDKManager.instance.aldeniaSdk.isjoinComptition)
                    a = 20;
                if (!(PlayerData.self.useHelmetNum < a))
                {
                    UIManager.self.showAlertTip("此道具每局限制使用{x}次".Replace("{x}", a + ""), 3.3f);
                    return false;
                }
                PlayerData.self.useHelmetNum += 1;
                HelmetNum--;

                usedHelmetNum++;
                isHelmet = true;
                PlayerData.self.UseItem(ItemType.Item_Prop, 1);
                PlatformSDKManager.instance.useItem(1);
                return true;
            }
        }
        else
        {
            UIManager.self.showAlertTip("请购买安全帽", 1.0f);
            return false;
        }
    }
    /// <summary>
    /// Turns off the player's helmet if it is on, and clears the fairy helmet only when the
    /// player's helmet is already off. isFreeHamlet is cleared in every case, so the next helmet is
    /// not free.
    /// </summary>
    public void DestroyHelmet()
    {
        if (!self.isHelmet && !FairyManager.self.isFairyHelmet)//两个都没有则不做处理
        {
            
        }
        else if (self.isHelmet && !FairyManager.self.isFairyHelmet)//关闭自己，但是小精灵没有打开，直接关闭
        {
            isHelmet = false;
            helmetParticle.SetActive(false);
            helmetTimer = 0;
        }
        else if (!self.isHelmet && FairyManager.self.isFairyHelmet)//关闭小精灵，但是自己没有打开，直接关闭
        {
            FairyManager.self.isFairyHelmet = false;
            helmetParticle.SetActive(false);
        }
        else if (self.isHelmet && FairyManager.self.isFairyHelmet)//两个都开着，则关闭自己的，小精灵的继续。
        {
            // The particle goes off here too, but Update turns it back on the next frame in
            // CollectState, because isFairyHelmet stays true.
            isHelmet = false;
            helmetParticle.SetActive(false);
            helmetTimer = 0;
        }
        isFreeHamlet = false;
    }

    public int GetHelmetUsed()
    {
        return usedHelmetNum;
    }
    /// <summary>
    /// Adds 5 to the cached static count only. Unlike AddPropNum it writes nothing to PlayerPrefs,
    /// so the next HelmetNum get reloads the stored value over it.
    /// </summary>
    public void BuyHelmet()
    {
        helmetNum += 5;
    }


    /// <summary>
    /// Stops the other two timed props first; their Stop methods hide the progress bar and zero
    /// propTimer. No progress bar is shown for the magnet here.
    /// </summary>
    public void StartMagnet()
    {
        StopDoubleCoin();
        StopFlyer();
        propTimer = 0;
        isMagnet = true;
    }

    public void StopMagnet()
    {
        propTimer = 0;
        isMagnet = false;
        GameRunUI.self.HidePropProgress();
        BearUIManager.getInstance().mInf.StopMagnet();
    }

    /// <summary>
    /// Remaining fraction of the shared timer; for example, a 10-second double coin with propTimer
    /// at 4 returns 0.6.
    /// </summary>
    public float GetpropPercent()
    {
        return (GetPropTime() - propTimer) / GetPropTime();
    }
    /// <summary>
    /// Duration of the active timed prop, checked in the order double coin, magnet, flyer, or 0
    /// with none. Double coin uses 10 × (1 + coin bonus), and magnet adds 0.3 to the multiplier for
    /// roleId 4. Both then apply the VIP percentage outside is360RankPkModel.
    /// </summary>
    public float GetPropTime()
    {
        float freeT = 1f;
        if (isDoubleCoin)
        {
            freeT += RoleManager.self.GetCoinAdd();
            if (!PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
            {
                if (VipManager.instance.getBuffPropTimeAdd().Contains("%"))
                    return MaxDoublecoinTime * freeT * (1 + float.Parse(VipManager.instance.getBuffPropTimeAdd().Substring(0, VipManager.instance.getBuffPropTimeAdd().Length - 1)) / 100);
            }

            return MaxDoublecoinTime * freeT;
        }
        else if (isMagnet)
        {
            if (RoleManager.self.roleId == 4)
            {
                freeT += 0.3f;
            }
            freeT += RoleManager.self.GetCoinAdd();
            if (!PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
            {
                if (VipManager.instance.getBuffPropTimeAdd().Contains("%"))
                    return MaxMagnetTime * freeT * (1 + float.Parse(VipManager.instance.getBuffPropTimeAdd().Substring(0, VipManager.instance.getBuffPropTimeAdd().Length - 1)) / 100);
            }
            return MaxMagnetTime * freeT;
        }
        else if (isFlyer)
        {
            // Flyer gets no role bonus, so freeT stays 1. Level 2 with VIP "50%" gives (5 + 2) × 1
            // × 1.5 = 10.5 seconds, and 7 seconds without the VIP bonus.
            if (!PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
            {
                if (VipManager.instance.getBuffPropTimeAdd().Contains("%"))
                    return (MaxFlyerTime + flyerLevel) * freeT * (1 + float.Parse(VipManager.instance.getBuffPropTimeAdd().Substring(0, VipManager.instance.getBuffPropTimeAdd().Length - 1)) / 100);
            }

            return MaxFlyerTime + flyerLevel;
        }
        else
            return 0;
    }
    /// <summary>
    /// Fixed at 6 seconds, independent of startflyerLevel and MaxStartFlyerTime.
    /// </summary>
    public float GetStartFlyerTime()
    {
        return 6f;
    }
    /// <summary>
    /// The Stop calls hide the progress bar, so ShowPropProgress has to come after them or the bar
    /// would be hidden again.
    /// </summary>
    public void StartDoubleCoin()
    {
        StopMagnet();
        StopFlyer();
        GameRunUI.self.ShowPropProgress(PropType.DoubleCoin_Skill);
        isDoubleCoin = true;
        propTimer = 0;
    }
    public void StopDoubleCoin()
    {
        isDoubleCoin = false;
        propTimer = 0;
        GameRunUI.self.HidePropProgress();
    }
    public void StartPlayTimeDoubleCoin()
    {
        isPlaytimeDoubleCoin = true;
    }
    /// <summary>
    /// Same order as StartDoubleCoin: magnet and double coin are stopped before the flyer progress
    /// bar is shown.
    /// </summary>
    public void StartFlyer()
    {
        StopMagnet();
        StopDoubleCoin();
        GameRunUI.self.ShowPropProgress(PropType.Flyer_Skill);
        isFlyer = true;
        isDoubleCoin = false;
        isMagnet = false;
        propTimer = 0;
    }
    public void StopFlyer()
    {
        isFlyer = false;
        propTimer = 0;
        GameRunUI.self.HidePropProgress();
    }
    /// <summary>
    /// Unlike DestroyHelmet, it ignores the fairy helmet and leaves isFreeHamlet as it is.
    /// </summary>
    public void StopHelmet()
    {
        helmetParticle.SetActive(false);
        isHelmet = false;
        helmetTimer = 0;
    }
    /// <summary>
    /// True only for the four upgradable props while their level is below 5; any other type returns
    /// false.
    /// </summary>
    public bool CanUpProp(PropType type)
    {
        switch (type)
        {
            case PropType.Magnet_Skill:
                return magnetLevel < MaxPropLevel;
            case PropType.DoubleCoin_Skill:
                return doubleCoinLevel < MaxPropLevel;
            case PropType.Flyer_Skill:
                return flyerLevel < MaxPropLevel;
            case PropType.StartFlyer_Skill:
                return startflyerLevel < MaxPropLevel;
        }
        return false;
    }
    /// <summary>
    /// Raises a level by one up to 5 and saves it with PlayerPrefs.SetInt under its own key, unlike
    /// the encoded counts. Calls at the cap change nothing.
    /// </summary>
    public void UpProp(PropType type)
    {
        switch (type)
        {
            case PropType.Magnet_Skill:
                {
                    if (magnetLevel < MaxPropLevel)
                    {
                        magnetLevel++;
                        PlayerPrefs.SetInt("magnetLevel", magnetLevel);
                    }
                }
                break;
            case PropType.DoubleCoin_Skill:
                {
                    if (doubleCoinLevel < MaxPropLevel)
                    {
                        doubleCoinLevel++;
                        PlayerPrefs.SetInt("doubleCoinLevel", doubleCoinLevel);
                    }
                }
                break;
            case PropType.Flyer_Skill:
                {
                    if (flyerLevel < MaxPropLevel)
                    {
                        flyerLevel++;
                        PlayerPrefs.SetInt("flyerLevel", flyerLevel);
                    }
                }
                break;
            case PropType.StartFlyer_Skill:
                {
                    if (startflyerLevel < MaxPropLevel)
                    {
                        startflyerLevel++;
                        PlayerPrefs.SetInt("startflyerLevel", startflyerLevel);
                    }
                }
                break;
        }
    }
    /// <summary>
    /// Reset runs last. It clears the flags and per-run counts again and reapplies the Gold-rank
    /// play-time double coin. The Stop calls need GameRunUI and BearUIManager instances, and Reset
    /// needs AdvancedManager.
    /// </summary>
    public void DisableAll()
    {
        StopMagnet();
        StopDoubleCoin();
        StopFlyer();
        StopHelmet();
        Reset();
    }
}
