/*
 * Keeps one persistent purchase hub alive across scenes: it sets up game data, the payment SDK and
 * a memory-based quality level on Awake, and initConfig picks the config names before LoadConfig
 * fills the charge and buy lists that every lookup searches. onPayEquips takes a buy-item id and
 * either deducts coins, diamonds, melons or peaches directly or hands a charge id to
 * paymentSdk.startPayment. When the player is short, it opens the lack dialog, whose confirm goes
 * through DoPaymentAtConfirm into the same SDK call. The SDK reports back through onPaymentResult,
 * which grants the charge's award, records per-charge success counts in PlayerPrefs and notifies
 * whichever panel is open. Fields such as isResurrectionPackage, isGiveAward, buyType and chargeUI
 * are set before a payment starts and read when its result arrives, so they carry state between
 * the two calls.
 */
using System.Collections.Generic;
using UnityEngine;
using Utils;
using MM;
using PaymentEnum;

/// <summary>
/// Expects a PaymentSDK component on the same GameObject, because Awake fetches it with
/// GetComponent. The static instance stays null until Awake has run.
/// </summary>
public class PaymentManagerDemo : MonoBehaviour {

    /// <summary>
    /// Assigned in Awake from GetComponent, so any value set in the inspector is replaced.
    /// </summary>
    public PaymentSDK paymentSdk;   // 支付类,原来
    /// <summary>
    /// Set in Awake; if a second copy of this component ran Awake, it would replace the first as
    /// the shared instance.
    /// </summary>
    public static PaymentManagerDemo instance;
    /// <summary>
    /// A fresh PublicData is built in every Awake; its pet version fields are adjusted there
    /// against PlayerPrefs.
    /// </summary>
    public PublicData publicData;

    //是否是从出售支付物品界面过来的
    public bool isFromSellPay = false;

    /// <summary>
    /// Set by purchaseVIP for call types 1, 3 and 4, and for type 2 only when the card panel is
    /// open.
    /// </summary>
    public BuyVipFromType buyVipType = BuyVipFromType.None;

	public BuyFromType buyFromType= BuyFromType.None;

	public BuyAllRoleType buyAllRoleType = BuyAllRoleType.None;


    /// <summary>
    /// Read by onPaymentResult for charges 15, 17 and 18 to pick a follow-up. Nothing in this class
    /// resets it, so a value stays in force for later payments until a caller changes it.
    /// </summary>
    public BuyType buyType;
    //购买配置
    string BUY_CFG = "BuyConfig";
    /// <summary>
    /// Default charge config name; initConfig replaces it for some channel symbols before
    /// LoadConfig reads it.
    /// </summary>
    string CHARGE_CFG = "ChargeConfig";

    /// <summary>
    /// Replaced by a new list on every LoadConfig. Lookups scan it in order and return the first
    /// match.
    /// </summary>
    public List<BuyItem> buyItems = new List<BuyItem>();
    /// <summary>
    /// Filled from CHARGE_CFG in LoadConfig. getChargeItem and GetBeyondChargeItemByAwardType
    /// search it, and onPaymentResult needs a matching entry to grant anything.
    /// </summary>
    public List<ChargeItem> chargeItems = new List<ChargeItem>();

    /// <summary>
    /// Set by purchaseVIP to record which screen started a VIP charge; onPaymentResult sets it back
    /// to None when it reaches its end.
    /// </summary>
    public UITag chargeUI = UITag.None;     //支付打开界面
    /// <summary>
    /// Reset to None at the end of onPayEquips on every path except the early return in case 29.
    /// </summary>
    public UITag consumeUI = UITag.None;    //消费界面
    /// <summary>
    /// Recomputed on each onPayEquips call through IsOpenChargePage. When true (ids 801–804), a
    /// currency shortfall in the default branch opens the charge page instead of the lack dialog.
    /// </summary>
    bool isProp = false;    //是否是消耗品  2014.2.26
    int limitTimes = 5;        //限量

    /// <summary>
    /// Read only by case 410 of onPayEquips: 2 charges coins, 3 charges diamonds, and any other
    /// value does nothing.
    /// </summary>
    public int petBuyType = 0;      //神兽购买类型 2=金币 3=钻石
    /// <summary>
    /// Price deducted by case 410 and passed on to the success handler of the panel that asked for
    /// the pet.
    /// </summary>
    public int petBuyPrice = 0;     //神兽购买价格

    /// <summary>
    /// Cleared in Awake and again after charges 38–40 grant their one extra item, so that bonus is
    /// given at most once per time the flag is set.
    /// </summary>
    public bool isPushChargeID = false;         //是否推消费点


    /// <summary>
    /// Copied from the onPayEquips argument on every call, so it describes only the latest
    /// purchase. Case 501 and charge 17 in onPaymentResult read it.
    /// </summary>
    bool isResurrectionPackage = false;     //  是否是复活礼包 

    /// <summary>
    /// Read together with isResurrectionPackage for charge 17; in this class it is only ever set to
    /// false, on one branch of case 501.
    /// </summary>
    public bool isGiveAward = false;        // 复活礼包  购买成功也没发钱

    //购买钻石档位
    int[] diamonds = { 20, 60, 70, 140, 600 };

    /// <summary>
    /// Daily revive counter in memory. addSusuivalCount increments and stores it, and
    /// checkIsSusuivalFree reloads it from PlayerPrefs.
    /// </summary>
    int susuivalCount = 0;



    /// <summary>
    /// Cleared at the start of every onPaymentResult, whatever the result.
    /// </summary>
    public bool isPaying=false;
    // Use this for initialization 初始化支付管理
    void Awake()
    {
        // Awake runs before any Start, so the data layer and SDK are ready before other scripts'
        // Start methods use them.
        Debug.Log("paymentmanagerdemo start");
        // GameDataManager must be initialized before setVal and before the step log that follows.
        GameDataManager.Initialize();
        GameDataManager.setVal(G_DataType.ApplicationCurLoginStep, 1151);
        //初始化完GameDataManager，发送第一步日志
        DevieceLogManager.instance.sendStepLog(1);

        // The static instance is assigned only after the data manager and the first step log have
        // run.
        instance = this;
        Debug.Log("initPaymentSDK START");
        // Keeps this object, and the SDK component beside it, alive across scene loads, so
        // instance remains valid after a scene change.
        DontDestroyOnLoad(gameObject);  //生命周期和场景中无关，直到自己销毁
        publicData = new PublicData();
        // The server pet version always starts at 1 here.
        publicData.serverPetVersion = 1;


        //更新升级宠物文件信息
        publicData.isNeedDeletLocal = publicData.localPetVersion > PlayerPrefs.GetInt("localPetVersion",1) ? true : false;
        if (!publicData.isNeedDeletLocal)
            publicData.localPetVersion = PlayerPrefs.GetInt("localPetVersion", 1);

        // If no PaymentSDK sits on this GameObject this is null, and the first call through
        // paymentSdk throws a NullReferenceException.
        paymentSdk = GetComponent<PaymentSDK>();

        // Only the Windows editor skips SDK setup. Every other platform, other editor platforms
        // included, runs both SDK calls.
        if (Application.platform != RuntimePlatform.WindowsEditor)
        {
                Debug.Log("initPaymentSDK1");
            // initPaymentSDK is called first, and getIsCMUser is called after it.
            paymentSdk.initPaymentSDK();
            Debug.Log("initPaymentSDK2");
            paymentSdk.getIsCMUser();
        }
        Debug.Log("initPaymentSDK SUCC");
        //初始化支付
        DevieceLogManager.instance.sendStepLog(2);
        // Quality is set once at startup from device memory; see changeQualityLevel.
        changeQualityLevel();
        // Starts with no pending extra reward for charges 38–40.
        isPushChargeID = false;

    }


    /// <summary>
    /// Must run before any lookup finds items, because both lists start empty and are only filled
    /// by LoadConfig.
    /// </summary>
    public void initConfig()
    {

        Debug.Log("PlatformSDKManager.instance.scriptDefineSymbol:" + PlatformSDKManager.instance.scriptDefineSymbol);
        // An else-if chain, so only the first matching channel test changes names. Most branches
        // swap one of the two config names, and one branch swaps both. A symbol that matches no
        // branch keeps the default names.
        if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_BaiduMM")
        {
            BUY_CFG = "BuyConfig_BaiduMM";
        }
        else if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_Tieba")
        {
            BUY_CFG = "BuyConfig_Tieba";
        }
        else if (PlatformSDKManager.instance.IsQihooChannel())  // 若为360分包，则ChargeConfig改为ChargeConfig_Qihoo
        {
            CHARGE_CFG = "ChargeConfig_Qihoo";
        }
        else if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_Tencent")
        {
            BUY_CFG = "BuyConfig_Tencent";
            CHARGE_CFG = "ChargeConfig_Tencent";
        }
        else if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_YouYouCun")
        {
            CHARGE_CFG = "ChargeConfig_YouYouCun";
        }
        else if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_MiChunJing")
        {
            CHARGE_CFG = "ChargeConfig_MiChunJing";
        }
        Debug.Log("buy_cfg =---------------------:" + BUY_CFG);
        Debug.Log("CHARGE_CFG = --------------=---" + CHARGE_CFG);


        // Loads with the names chosen above. Calling LoadConfig before initConfig would read the
        // default names.
        LoadConfig();

    }

    //加载购买配置
    private void LoadConfig()
    {
        // Each load starts from a new empty list, so a reload does not append to the old entries.
        chargeItems = new List<ChargeItem>();
        FileUtil.loadConfig<List<ChargeItem>>(CHARGE_CFG, ref chargeItems);
        buyItems = new List<BuyItem>();
        // Only the buy config is given the update callback. When OnConfigUpdateResult fires for
        // either name, both lists are reloaded.
        FileUtil.loadConfig<List<BuyItem>>(BUY_CFG, ref buyItems, OnConfigUpdateResult
            );
    }

    //配置携带OnConfigUpdateResult委托作为回调，配置有更新时下载完成通知调用
    public void OnConfigUpdateResult(string cfgName)
    {
        // Ignores updates for any other config name. A matching name reloads both lists, not only
        // the one that changed.
        if (cfgName == BUY_CFG || cfgName == CHARGE_CFG)
        {
            LoadConfig();
        }
    }

    //获取单个计费项
    public ChargeItem getChargeItem(int chargeItemId)
    {
        // Linear search by chargeId. It returns the first match or null, and onPaymentResult stops
        // without granting anything when it gets null.
        foreach (ChargeItem item in chargeItems)
        {
            if (item.chargeId == chargeItemId)
                return item;
        }
        return null;
    }

    //获取单个购买项
    public BuyItem getBuyItem(ChargeItemEnum enumType)
    {
        // Compares the enum's integer value with the buy-item id, the same test as the int
        // overload.
        foreach (BuyItem item in buyItems)
        {
            if (item.id == (int)enumType)
                return item;
        }
        return null;
    }
    //获取单个购买项 chargeItemId = buyitem id
    public BuyItem getBuyItem(int chargeItemId)
    {
        // Returns null for ids missing from the buy config. The default branch of onPayEquips
        // passes that result to GetPayType, which maps null to ByRMB.
        foreach (BuyItem item in buyItems)
        {
            if (item.id == chargeItemId)
                return item;
        }
        return null;
    }
    /// <summary>
    /// How many times the charge chargeId has been paid.
    /// </summary>
    public static int GetPaySuccessTimes(int chargeId)
    {
        // Counter stored under "PaySuccessTimes_" plus the charge id, default 0. onPaymentResult
        // raises it by one on each successful payment.
        return PlayerPrefs.GetInt("PaySuccessTimes_" + chargeId, 0);
    }

    /// <summary>
    /// The charge that tops up a price of price in currency type (coins or diamonds): the one
    /// granting the least of that currency that still reaches price, else the one granting most.
    /// </summary>
    public ChargeItem GetBeyondChargeItemByAwardType(AwardType type, int price)
    {
        // Best match so far that reaches the price, keeping the smallest qualifying amount.
        ChargeItem beyond = null;
        // Item with the largest grant, used when no item reaches the price.
        ChargeItem most = null;
        foreach (ChargeItem item in chargeItems)
        {
            int count = item.GetAwardCount((int)type);
            // Items that grant none of this currency are ignored. If every item is skipped, or the
            // list is empty, the method returns null.
            if (count <= 0)
                continue;
            // Worked example: grants of 50, 120 and 300 with price 100 give 120. With price 500
            // nothing qualifies, so the 300 item comes back. Strict comparisons mean that on a tie
            // the earlier item in the list is kept.
            if (count >= price && (beyond == null || count < beyond.GetAwardCount((int)type)))
                beyond = item;
            if (most == null || count > most.GetAwardCount((int)type))
                most = item;
        }
        return beyond != null ? beyond : most;
    }

    //用chargeID查找购买项
    public BuyItem getBuyItemBuyChargeID(int chargeID)
    {
        // Matches on chargeId rather than the buy-item id. Several buy items can point at one
        // charge, and the first in list order is returned.
        foreach (BuyItem item in buyItems)
        {
            if (item.chargeId == chargeID)
                return item;
        }
        return null;
    }

    /// <summary>
    /// 开启观看广告  2014.5.11
    /// </summary>
    public void StartQQAd()
    {
        // The ad SDK is initialized right before showing the ad, on every call.
        paymentSdk.initQQad();
        paymentSdk.StartViewAd();
    }


    /// <summary>
    /// Callback for the latest purchaseVIP call. Each call replaces it, and purChaseVipSuccess
    /// invokes it.
    /// </summary>
    private CallBack_Void_B _callBack;
	/// <summary>
	/// 购买VIP
	/// 参数1为在VIP商店界面调用
	/// 参数2为在转盘界面或劲敌挑战界面调用
    /// 参数3为在地图界面调用
    /// 参数4为在角色界面调用
	/// </summary>
    /// <param name="callBack"></param>
    public void purchaseVIP(CallBack_Void_B callBack,int type)
    {
        // The callback is stored before the charge starts because the result arrives later through
        // purChaseVipSuccess.
        _callBack = callBack;
        if (type == 1)
        {
            chargeUI = UITag.VipShopUI;
            buyVipType = BuyVipFromType.VipShopUI;
        }
        else if (type == 2)
        {
            // For type 2 the open panel decides the tag. If neither panel is active, chargeUI and
            // buyVipType keep their previous values. Types outside 1–4 also change neither field.
            if (CardUI.instance != null && CardUI.instance.gameObject.activeInHierarchy)
            {
                chargeUI = UITag.TurnCardUI;
                buyVipType = BuyVipFromType.TurnCardUI;
            }
            else if (ChallengeNewUI.self != null && ChallengeNewUI.self.gameObject.activeInHierarchy)
            {
                chargeUI = UITag.ChallengeNewUITag;
            }
        }
        else if (type == 3)
        {
            chargeUI = UITag.VipShopUI_FromManiPanel;
            buyVipType = BuyVipFromType.VipShopUI;
        }
        else if (type == 4)
        {
            chargeUI = UITag.VipShopUI_FromRolePanel;
            buyVipType = BuyVipFromType.VipShopUI;
        }


		//购买成功之后对返回回来的值进行处理
		if (instance.paymentSdk.isCTCard ()) {
			onPayEquips (81, false);
		} else {
			onPayEquips (33, false);
		}
    }

    public void purChaseVipSuccess(bool bl)
    {
        // An existing VIP level returns here, so neither levelUp nor the stored callback runs.
        if (VipManager.instance.getVipLevel() > 0)
        return;
        Debug.Log("purChaseVipSuccess " + bl);

        // Level is raised before the callback runs, so the callback already sees the new VIP
        // level.
        VipManager.instance.levelUp();

        Debug.Log("VipLevel: " + VipManager.instance.getVipLevel());
        if (_callBack != null)
        {
            // The same stored callback can be called again by a later success, because it is not
            // cleared after use.
            _callBack(bl);
        }
    }


    void changeQualityLevel()
    {
        int value = 0;
        Debug.Log("QualityLevel:" + QualitySettings.GetQualityLevel());

        // Devices with 512 MB or less get level 0.
        if (SystemInfo.systemMemorySize <= 512)
        {
            value = 0;
        }
        else
        {
            // The division is integer division, done before FloorToInt. Examples: 1024 MB gives 1,
            // 2048 gives 3, and 3000 gives 3000/512 = 5, so 4.
            value = Mathf.FloorToInt(SystemInfo.systemMemorySize / 512) - 1;
        }

        // The computed index is passed to Unity as is, with no upper bound applied here.
        QualitySettings.SetQualityLevel(value);
        Debug.Log("QualityLevel:" + QualitySettings.GetQualityLevel());
    }
  

    //购买商品最关键的一个方法
    public void onPayEquips(int type,bool _isResurrectionPackage = false)
    {
        // Stored so that onPaymentResult, which runs later, knows whether this purchase was a
        // resurrection package.
        isResurrectionPackage = _isResurrectionPackage;

        //购买道具前设置关闭当前界面名字 2014.2.12 //
        UIManager.self.SetCurrentPanelName();

        // May be null. Cases 34, 35 and 401–410 never read item, because they take prices from
        // other managers or from fields.
        BuyItem item = getBuyItem(type);

        /* for UpdateData */
        isProp = IsOpenChargePage(type);


        int diffNum;

        // Fixed ids get special handling. Any other id falls to the default branch, which chooses
        // a currency from the item's prices.
        switch (type)
        {
            case 34:
            case 35:
                // The buy id itself is used as the charge index here, while other real-money cases
                // pass item.chargeId.
                paymentSdk.startPayment(type, instance.onPaymentResult);
                break;
            // Diamond-paid revive. Success revives and logs at once; a shortfall opens the lack
            // dialog with a charge chosen below.
            case 501:
                if (!costDiamond(item.diamand))
                {
                    Debug.Log("PlatformSDKManager.instance.aldeniaSdk.showChargeIndex:" + PlatformSDKManager.instance.aldeniaSdk.showChargeIndex);
                    // The weighted offer is used only for resurrection packages and only when the
                    // SDK's showChargeIndex is nonzero. Otherwise the item's own charge is offered
                    // with code 0.
                    if (isResurrectionPackage && PlatformSDKManager.instance.aldeniaSdk.showChargeIndex != 0)
                    {
                        //首先判断，随机数是否小于设定阀值，小于则执行弹起逻辑
                        int tempRandom = UnityEngine.Random.Range(0, 100);
                        // Range(0, 100) returns 0–99, and the test uses <=. With showChargeProp
                        // 30, the 31 values 0–30 pass. A value of 99 or more always passes.
                        if (tempRandom <= PlatformSDKManager.instance.aldeniaSdk.showChargeProp)                       
                        {
                            // showChargeIndex 1 offers charge 17. Value 2 offers 18, or 17 on one
                            // channel symbol. Any other nonzero value offers the item's own
                            // charge.
                            if (PlatformSDKManager.instance.aldeniaSdk.showChargeIndex == 1)
                            {
                                UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(17), 17, DoPaymentAtConfirm, BuyType.None, 1);
                            }
                            else if (PlatformSDKManager.instance.aldeniaSdk.showChargeIndex == 2)
                            {
                                if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_BaiduMM")
                                {
                                    UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(17), 17, DoPaymentAtConfirm, BuyType.None, 1);
                                }
                                else
                                {
                                    UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(18), 18, DoPaymentAtConfirm, BuyType.None, 1);
                                }
                            }
                            else
                            {
                                UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(item.chargeId), item.chargeId, DoPaymentAtConfirm, BuyType.None, 1);
                            }
                        }
                        else
                        {
                            UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(item.chargeId), item.chargeId, DoPaymentAtConfirm, BuyType.None, 1);
                        }
                    }
                    else
                    {
                        // Cleared on this path so that a later charge-17 result does not take the
                        // revive branch.
                        isGiveAward = false;
                        UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(item.chargeId), item.chargeId, DoPaymentAtConfirm, BuyType.None, 0);
                    }
                }
                else
                {
                    PlayerData.self.onSusuivalSuccuss();
                    PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(type, item.diamand, CostType.Diamond, 1, 10);
                }
				break;
            case 502:
                paymentSdk.startPayment(item.chargeId, onPaymentResult);
                break;
            // Cases 24 and 25 raise the player level by 4 or 5, and each sends its own fixed id to
            // the cost log.
            case 24:
                if (!costDiamond(item.diamand))
                {
                    UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(item.chargeId), item.chargeId, DoPaymentAtConfirm, BuyType.None, 1);
                }
                else
                {
                    PlayerData.self.levelUp(4);
                    PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(503, item.diamand, CostType.Diamond, 4, RoleManager.self.roleId);
                }
                break;
            case 25:
                if (!costDiamond(item.diamand))
                {
                    UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(item.chargeId), item.chargeId, DoPaymentAtConfirm, BuyType.None, 1);
                }
                else
                {
                    PlayerData.self.levelUp(5);
                    PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(504, item.diamand, CostType.Diamond, 4, RoleManager.self.roleId);
                }
                break;
            // A player who already owns all roles gets a tip and the pending discount is dropped.
            // The return also skips the consumeUI reset at the end.
            case 29:
                if (RoleManager.self.IsUnLockAll())
                {
                    if (PlatformSDKManager.instance.aldeniaSdk.discountStr != ""){PlatformSDKManager.instance.aldeniaSdk.discountStr = "";}
                    UIManager.self.showAlertTip("您已拥有所有角色", 3.3f);
                    return;
                }
                paymentSdk.startPayment(item.chargeId, onPaymentResult);
                break;
            // An existing VIP is told so and no charge starts. Because it uses break, consumeUI is
            // still reset.
            case 33:
                Debug.Log("vipLevel: " + VipManager.instance.getVipLevel());
                if (VipManager.instance.getVipLevel() > 0)
                {
                    UIManager.self.showAlertTip("您已是黄金Vip", 3.3f);
                    break;
                }
                paymentSdk.startPayment(item.chargeId, onPaymentResult);
                break;
            // Coin purchase. The last argument 2 is the same code GetLackItem gives for coins.
            case 805:
                if (!costCoin(item.coin))          //金币支付  2013.12.31
                {
                    UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(item.chargeId), item.chargeId, DoPaymentAtConfirm, BuyType.None, 2);
                }
                else
                {
                    PlayerData.self.onBuyLotterySuccess();
                    PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog((int)type, item.coin, CostType.Coin, 1, 11);
                }
                break;
            // A coin shortfall here opens the charge page directly instead of the lack dialog.
            case 806:         //石老虎抽奖  2014.1.13
                if (!costCoin(item.coin))
                {
                    PlayerData.self.openChargePage();
                }
                else
                    PlayerData.self.onBuyGoldBoxSuccess();

                break;
            case 809:         // removing the charm (FairyInfoUI): the first time for coins, later for diamonds
            case 810:
                // The ternary chooses which balance to charge. Either way a shortfall opens the
                // charge page and success calls the same handler.
                if (!(type == 809 ? costCoin(item.coin) : costDiamond(item.diamand)))
                    PlayerData.self.openChargePage();
                else
                    PlayerData.self.onBuyDelteFairySuccess();
                break;

            // Same pattern as 805, but success goes to SevenDayRewardUI.
            case 811:
                if (!costCoin(item.coin))          //金币支付  2013.12.31
                {
                    UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(item.chargeId), item.chargeId, DoPaymentAtConfirm, BuyType.None, 2);
                }
                else
                {
                    SevenDayRewardUI.self.PoundEggSuccess();
                    PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog((int)type, item.coin, CostType.Coin, 1, 12);
                }
                break;
            //收集全部卡牌
            case 910:
                // Diamond shortfall offers the item's own charge; success goes to CardUI and is
                // logged.
                if (!costDiamond(item.diamand))
                {
                    UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(item.chargeId), item.chargeId, DoPaymentAtConfirm, BuyType.None, 1);
                }
                else
                {
                    CardUI.instance.OnBuyCollectionAllSuccess();
                    PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog((int)type, item.diamand, CostType.Diamond, 1, 13);
                }
                break;
            //通天塔
            case 401:
                if (!costDiamond(ChallengeManger.self.fullDiamondJoinFee))
                {
                    PlayerData.self.openChargePage();
                }

                else
                {
                    // For 401 and 402 the success notice goes only to ChallengeNewUI, and only
                    // when it is active.
                    if (ChallengeNewUI.self != null && ChallengeNewUI.self.gameObject.activeInHierarchy)
                    {
                        ChallengeNewUI.self.DiamondEnterSuccess(ChallengeManger.self.fullDiamondJoinFee);
                    }
                }
                break;
            //地图挑战
            case 402:
                if (!costCoin(ChallengeManger.self.fullCoinJoinFee))          //金币支付  2013.12.31
                {
                    PlayerData.self.openChargePage();
                }

                else
                {
                    if (ChallengeNewUI.self != null && ChallengeNewUI.self.gameObject.activeInHierarchy)
                    {
                        ChallengeNewUI.self.CoinEnterSuccess(ChallengeManger.self.fullCoinJoinFee);
                    }
                }
                break;
            case 403:
                if (!costCoin(ChallengeManger.self.singleCoin1JoinFee))          //金币支付  2013.12.31
                {
                    PlayerData.self.openChargePage();
                }
                else
                {
                    // Cases 403 and 405 notify ChallengeNewUI when it is active and otherwise
                    // SingleChoseUI. Cases 404 and 406 always notify SingleChoseUI.
                    if (ChallengeNewUI.self != null && ChallengeNewUI.self.gameObject.activeInHierarchy)
                    {
                        ChallengeNewUI.self.Coin1EnterSuccess(ChallengeManger.self.singleCoin1JoinFee);
                    }
                    else
                    {
                        SingleChoseUI.self.Coin1EnterSuccess(ChallengeManger.self.singleCoin1JoinFee);
                    }
                }
                break;
            case 404:
                if (!costCoin(ChallengeManger.self.singleCoin2JoinFee))          //金币支付  2013.12.31
                {
                    PlayerData.self.openChargePage();
                }
                else
                {
                    SingleChoseUI.self.Coin2EnterSuccess(ChallengeManger.self.singleCoin2JoinFee);
                }
                break;

            case 405:
                if (!costDiamond(ChallengeManger.self.singleDiamond1JoinFee))
                {
                    PlayerData.self.openChargePage();
                }
                else
                {
                    if (ChallengeNewUI.self != null && ChallengeNewUI.self.gameObject.activeInHierarchy)
                    {
                        ChallengeNewUI.self.Dianmond1EnterSuccess(ChallengeManger.self.singleDiamond1JoinFee);
                    }
                    else
                    {
                        SingleChoseUI.self.Dianmond1EnterSuccess(ChallengeManger.self.singleDiamond1JoinFee);
                    }
                }
                break;
            case 406:
                if (!costDiamond(ChallengeManger.self.singleDiamond2JoinFee))
                {
                    PlayerData.self.openChargePage();
                }
                else
                {
                    SingleChoseUI.self.Dianmond2EnterSuccess(ChallengeManger.self.singleDiamond2JoinFee);
                }
                break;
            //地图挑战复仇
            case 407:
                // Revenge fee; on success the SDK side is told the amount spent.
                if (!costDiamond(ChallengeManger.self.revengeFee))
                {
                    PlayerData.self.openChargePage();
                }
                else
                {
                    PlatformSDKManager.instance.aldeniaSdk.OnRevengePaySuccess(ChallengeManger.self.revengeFee);
                }
                break;
            case 408:
                // Hatch speed-up priced by PetUI; a shortfall always offers charge 17.
                if (!costDiamond(PetUI.self.needDianmondNum))
                {
                    UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(17), 17, DoPaymentAtConfirm, BuyType.None, 1);
                }
                else
                {
                    PetUI.self.SpeedUpHatchSuccess();
                }

                break;
            case 409:

                //金币

                if (PetUI.self.buyPetType == 2)
                {
                    if (!costCoin(PetUI.self.buyPetNum))
                    {
                        // Coin shortfall offers charge 32 with code 2 on one channel symbol, and
                        // charge 26 with code 1 elsewhere.
                        if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_BaiduMM")
                        {
                            UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(32), 32, DoPaymentAtConfirm, BuyType.None, 2);
                        }
                        else
                        {
                            UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(26), 26, DoPaymentAtConfirm, BuyType.None, 1);
                        }
                    }
                    else
                    {
                        PetUI.self.BuyPetSuccess(PetUI.self.buyPetNum, CostType.Coin);
                    }

                }
                //钻石
                else if (PetUI.self.buyPetType == 3)
                {
                    if (!costDiamond(PetUI.self.buyPetNum))
                    {
                        if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_BaiduMM")
                        {
                            UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(17), 17, DoPaymentAtConfirm, BuyType.None, 1);
                        }
                        else
                        {
                            // The missing diamonds pick the offer. Example: price 100 and balance
                            // 50 give 50, which is above 20 and at most 70, so charge 17. A gap of
                            // 10 gives 15, 100 gives 18, and 200 also gives 18.
                            diffNum = PetUI.self.buyPetNum - PlayerData.Diamond;
                            if (diffNum <= diamonds[0])
                            {
                                UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(15), 15, DoPaymentAtConfirm, BuyType.None, 1);
                            }
                            else if (diffNum <= diamonds[2])
                            {
                                UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(17), 17, DoPaymentAtConfirm, BuyType.None, 1);
                            }
                            else if (diffNum <= diamonds[3])
                            {
                                UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(18), 18, DoPaymentAtConfirm, BuyType.None, 1);
                            }
                            else
                            {
                                if (instance.paymentSdk.isCM)
                                {
                                    UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(18), 18, DoPaymentAtConfirm, BuyType.None, 1);//移动计费
                                }
                                else
                                {
                                    UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(18), 18, DoPaymentAtConfirm, BuyType.None, 1);//电信联通计费
                                }
                            }
                        }
                    }
                    else
                    {
                        // 计费
                        PetUI.self.BuyPetSuccess(PetUI.self.buyPetNum, CostType.Diamond);
                    }

                }
                break;
            // Same currency split as 409, but price and currency come from petBuyType and
            // petBuyPrice, so callers must set both first.
            case 410:

                // 金币
                if (petBuyType == 2)
                {
                    if (!costCoin(petBuyPrice))
                    {
                        if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_BaiduMM")
                        {
                            UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(32), 32, DoPaymentAtConfirm, BuyType.None, 2);
                        }
                        else
                        {
                            UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(26), 26, DoPaymentAtConfirm, BuyType.None, 1);
                        }
                    }
                    else
                    {
                        // The Christmas flag wins over PushEggUI. It is cleared before
                        // BuyPetSuccess so a later pet purchase does not go back to that panel.
                        if (ChristmasRewardUI.instane != null && ChristmasRewardUI.instane.mIsFromChirstmasUI == true)
                        {
                            ChristmasRewardUI.instane.mIsFromChirstmasUI = false;
                            ChristmasRewardUI.instane.BuyPetSuccess(petBuyPrice, CostType.Coin);
                        }
                        else if (PushEggUI.instance != null && PushEggUI.instance.gameObject.activeInHierarchy)
                        {
                            PushEggUI.instance.BuyPetSuccess(petBuyPrice, CostType.Coin);
                        }
                    }

                }
                // 钻石
                else if (petBuyType == 3)
                {
                    if (!costDiamond(petBuyPrice))
                    {
                        if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_BaiduMM")
                        {
                            UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(17), 17, DoPaymentAtConfirm, BuyType.None, 1);
                        }
                        else
                        {

                            // Same tiering as in 409: a gap of at most 20 offers 15, at most 70
                            // offers 17, and anything larger offers 18.
                            diffNum = petBuyPrice - PlayerData.Diamond;
                            if (diffNum <= diamonds[0])
                            {
                                UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(15), 15, DoPaymentAtConfirm, BuyType.None, 1);
                            }
                            else if (diffNum <= diamonds[2])
                            {
                                UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(17), 17, DoPaymentAtConfirm, BuyType.None, 1);
                            }
                            else if (diffNum <= diamonds[3])
                            {
                                UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(18), 18, DoPaymentAtConfirm, BuyType.None, 1);
                            }
                            else
                            {
                                if (instance.paymentSdk.isCM)
                                {
                                    UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(18), 18, DoPaymentAtConfirm, BuyType.None, 1);//移动计费
                                }
                                else
                                {
                                    UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(18), 18, DoPaymentAtConfirm, BuyType.None, 1);//电信联通计费
                                }
                            }
                        }

                    }
                    else
                    {
                        // 计费
                        if (ChristmasRewardUI.instane != null && ChristmasRewardUI.instane.mIsFromChirstmasUI == true)
                        {
                            ChristmasRewardUI.instane.mIsFromChirstmasUI = false;
                            ChristmasRewardUI.instane.BuyPetSuccess(petBuyPrice, CostType.Diamond);
                        }
                        else if (PushEggUI.instance != null && PushEggUI.instance.gameObject.activeInHierarchy)
                        {
                            PushEggUI.instance.BuyPetSuccess(petBuyPrice, CostType.Diamond);
                        }
                    }
                }

                break;
            default:
                // Picks the currency the player can afford, or the first priced one; lackItem is
                // the matching dialog code from GetLackItem.
                H_PayType payType = GetPayType(item);
                int lackItem = GetLackItem(payType);
                Debug.Log("PayType-----------------------: " + payType);
                switch(payType)
                {
                    case H_PayType.ByDiamond:
                        if (!costDiamond(item.diamand))          //支付钻石  2013.12.31
                        {
                            // For ids 801–804 a shortfall switches an open coin shop to its store
                            // tab and then opens the charge page.
                            if (isProp)//如果是金币道具
                            {
                                Debug.Log("Lack Diamond------------Open shop---------");                                  //打开商店
                                if (UIManager.self.CoinShopUI.activeInHierarchy)
                                {
                                    CoinShopUI.self.OnStoreBtnClick();
                                }
                                PlayerData.self.openChargePage();
                            }
                            else
                            {
                                Debug.Log("Lack Diamond------------open lackTip");
                                UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(item.chargeId), item.chargeId, DoPaymentAtConfirm, BuyType.None, lackItem);
                            }
                        }
                        else
                        {
                            Debug.Log("cost diamond success-------------------add award-------");
                            // Success grants the buy item's award string and logs the spend with
                            // the buy id as the last argument.
                            WordConfig.addUserItem(item.award);                 //奖励道具
                            PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog((int)type, item.diamand, CostType.Diamond, 1, (int)type);
                        }
                        break;
                    case H_PayType.ByCoin:
                        if (!costCoin(item.coin))          //金币支付  2013.12.31
                        {
                            if (isProp)
                            {
                                Debug.Log("Lack coin------------Open shop---------");                                  //打开商店
                                if (UIManager.self.CoinShopUI.activeInHierarchy)
                                {
                                    CoinShopUI.self.OnStoreBtnClick();
                                }
                                PlayerData.self.openChargePage();
                            }
                            else
                            {
                                Debug.Log("Lack coin------------open lackTip");
                                UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(item.chargeId), item.chargeId, DoPaymentAtConfirm, BuyType.None, lackItem);
                            }

                        }
                        else
                        {
                            Debug.Log("cost coin success-------------------add award-------");
                            WordConfig.addUserItem(item.award);                 //奖励道具
                            PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog((int)type, item.coin, CostType.Coin, 1, (int)type);
                        }
                        break;
                    // Melon and peach shortfalls have no charge-page path and always open the lack
                    // dialog.
                    case H_PayType.ByMelon:
                        //瓜子支付
                        if (!costMelon(item.melon))
                        {
                            Debug.Log("Lack melon------------open lackTip");
                            UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(item.chargeId), item.chargeId, DoPaymentAtConfirm, BuyType.None, lackItem);
                        }
                        else
                        {
                            Debug.Log("cost melon success-------------------add award-------");
                            WordConfig.addUserItem(item.award);                 //奖励道具
                            PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog((int)type, item.melon, CostType.Melon, 1, (int)type);
                        }
                        break;
                    case H_PayType.ByPeach:
                        //蜜桃支付
                        if (!costPeach(item.peach))
                        {
                            Debug.Log("Lack peach------------open lackTip");
                            UIManager.self.lackCoinDiamond.Show(paymentSdk.PayTip(item.chargeId), item.chargeId, DoPaymentAtConfirm, BuyType.None, lackItem);
                        }
                        else
                        {
                            Debug.Log("cost peach success-------------------add award-------");
                            WordConfig.addUserItem(item.award);                 //奖励道具
                            PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog((int)type, item.peach, CostType.Peach, 1, (int)type);
                        }
                        break;
                    // Real-money items go straight to the SDK; the result comes back through
                    // onPaymentResult.
                    case H_PayType.ByRMB:
                        //RMB支付
                        instance.paymentSdk.startPayment(item.chargeId,instance.onPaymentResult);
                        break;
                }
                break;
        }
        // Runs after every branch except case 29's early return.
        consumeUI = UITag.None;
    }

    //Helper
    public H_PayType GetPayType(BuyItem item)
    {
        // Items missing from config are treated as real-money purchases.
        if (item == null)
        {
            return H_PayType.ByRMB;
        }
        bool hasDiamon = false;
        bool hasCoin = false;
        bool hasMelon = false;
        bool hasPeach = false;
        // First pass, in the order melon, peach, coin, diamond, returns the first price the player
        // can afford. Example: melon 5 and coin 100 with 2 melons and 150 coins gives ByCoin.
        if (item.melon > 0)
        {
            hasMelon = true;
            if (item.melon <= PlayerData.Melon)
            {
                return H_PayType.ByMelon;
            }
        }
        if (item.peach > 0)
        {
            hasPeach = true;
            if (item.peach <= PlayerData.Peach)
            {
                return H_PayType.ByPeach;
            }
        }
        if (item.coin > 0)
        {
            hasCoin = true;
            if (item.coin <= PlayerData.Coin)
            {
                return H_PayType.ByCoin;
            }
        }
        if (item.diamand > 0)
        {
            hasDiamon = true;
            if (item.diamand <= PlayerData.diamond)
            {
                return H_PayType.ByDiamond;
            }
        }
        // Second pass, used when nothing is affordable, checks peach before melon. Example: melon
        // 5 and peach 3, neither affordable, gives ByPeach. An item with no positive price falls
        // through to ByRMB.
        if (hasPeach) return H_PayType.ByPeach;
        if (hasMelon) return H_PayType.ByMelon;
        if (hasCoin) return H_PayType.ByCoin;
        if (hasDiamon) return H_PayType.ByDiamond;
        return H_PayType.ByRMB;
    }

    public int GetLackItem(H_PayType type)
    {
        // These codes match the literal last arguments used with lackCoinDiamond.Show elsewhere (1
        // diamonds, 2 coins). RMB and any other value give 0.
        switch (type)
        { 
        case H_PayType.ByDiamond:
            return 1;
        case H_PayType.ByCoin:
            return 2;
        case H_PayType.ByMelon:
            return 3;
        case H_PayType.ByPeach:
            return 4;
        case H_PayType.ByRMB:
            return 0;
        }
        return 0;
    }

    /// <summary>
    /// 是否是开启充值页面
    /// </summary>
    /// <param name="id">道具ID</param>
    /// <returns>返回是否为开启充值页面ID</returns>
    public bool IsOpenChargePage(int id)
    {
        // Only ids 801–804 return true; onPayEquips stores the answer in isProp.
        switch (id)
        {
            case 801:
            case 802:
            case 803:
            case 804:
                return true;
        }
        return false;
    }

    //真正的支付
    public void DoPaymentAtConfirm(string id)
    {
        // Passed to lackCoinDiamond.Show together with a charge id. The string it receives is
        // parsed as the charge index, and int.Parse throws FormatException on non-numeric text.
        int result = int.Parse(id);
        paymentSdk.startPayment(result, onPaymentResult);
    }

    public void ShowBuyTip(int roleId)
    {
        // Only forwards the role id to the payment tip panel.
        UIManager.self.paymentTipUI.Show(roleId);
    }


    // 钻石消费，成功返回true，
    public bool costDiamond(int costDiamond)
    {
        // Negative costs are refused and change nothing. Zero succeeds.
        if (costDiamond < 0)
            return false;
        // Example: balance 50 and cost 60 fail with the balance untouched; cost 50 leaves 0 and
        // returns true.
        if (PlayerData.diamond >= costDiamond) { PlayerData.self.AddDiamond(-(costDiamond)); }
        else { return false; }
        return true;
    }


    /**
     *  function:支付后返回处理方法 
     *  param:支付结果: 1=支付成功；-1=支付失败；999=支付成功但还需要再外面再不掉钱，但是会恢复金币，让玩家留在支付界面
     */
    public void onPaymentResult(int result)
    {
        // Clears the busy flag and re-enables the revive panel's buttons for every result, before
        // any branch is chosen.
        isPaying = false;
        if (ResurrectionUI.self != null && ResurrectionUI.self.gameObject.activeInHierarchy)
        {
            //关闭loding  取消选中
            ResurrectionUI.self.isCanClickBtn = true;
        }

        int chargeIndex = paymentSdk.curChargeindex;
        // 999 only drops the pending discount, so its bonus is not given later.
        if (result == 999)
        {
            if (PlatformSDKManager.instance.aldeniaSdk.discountStr != "")
            {
                PlatformSDKManager.instance.aldeniaSdk.discountStr = "";
            }
        }
        else if (result == 1)
        {//支付成功
            // The charge is looked up by the index the SDK reports, not by anything passed into
            // this method.
            ChargeItem item = getChargeItem(paymentSdk.curChargeindex);
            // Both PlayerPrefs writes happen before the null check, so a success for a charge
            // missing from config is still counted.
            PlayerPrefs.SetInt("PayByIdOnce_" + paymentSdk.curChargeindex, 1);   
            PlayerPrefs.SetInt("PaySuccessTimes_" + paymentSdk.curChargeindex, GetPaySuccessTimes(paymentSdk.curChargeindex) + 1);
           
            string giveAward = "";
            if (item == null)
            {
                // This early return also skips the discount payout, the charge log, the chargeUI
                // reset and the DeathRelay check below.
                return;
            }


            string str = "";
            // str is only used in the tip text. The actual grants below use item.chargeAward and
            // the discount separately.
            str = item.chargeAward;           
            

            //如果满足大额优惠的条件 购买时大额优惠的奖励
            if (PlatformSDKManager.instance.aldeniaSdk.discountStr != "")
            {
                //如果最后一个是逗号就不加逗号
                if (str.EndsWith(",")) { str += PlatformSDKManager.instance.aldeniaSdk.discountStr; }
                else { str = str + "," + PlatformSDKManager.instance.aldeniaSdk.discountStr; }
            }

            // Each case decides which follow-up runs. Most grant item.chargeAward through
            // WordConfig.addUserItem; cases 44, 628 and 629 do not.
            switch (paymentSdk.curChargeindex)
            {
                case 50:
                    giveAward = WordConfig.addUserItem(item.chargeAward);    
                    UIManager.self.ShowAlertTipWithPic(str, 3.0f);

                    break;
                case 51:
                    giveAward = WordConfig.addUserItem(item.chargeAward);
                    break;

                case 52:
                    giveAward = WordConfig.addUserItem(item.chargeAward);
                    break;
                case 15:
                    // With AddPetEggFood only the pet food shop is told. None grants the award
                    // with a tip. Any other buyType grants nothing in this switch.
                    switch (buyType)
                    {
                        case BuyType.AddPetEggFood:
                            UIManager.self.petFoodShopUI.onBuySuccess();
                            break;
                        case BuyType.None:
                            giveAward = WordConfig.addUserItem(item.chargeAward);
                            UIManager.self.ShowAlertTipWithPic(str, 3.0f);
                            break;
                    }
                    break;
                case 19:
                    giveAward = WordConfig.addUserItem(item.chargeAward);    
                    UIManager.self.ShowAlertTipWithPic(str, 3.0f);
                    break;
                case 18:
                    // AddSuperGift gives the super package. AddPetEggFood adds a fixed 60 diamonds
                    // on top of the shop's handler. None grants the normal award.
                    switch (buyType)
                    {
                        case BuyType.AddSuperGift:
                            PlayerData.self.onSuperPackge();
                            break;
                        case BuyType.AddPetEggFood:
                            UIManager.self.petFoodShopUI.onBuySuccess();
                            PlayerData.self.AddDiamond(60);
                            break;
                        case BuyType.None:
                            giveAward = WordConfig.addUserItem(item.chargeAward);
                            UIManager.self.ShowAlertTipWithPic(str, 3.0f);
                            break;
                    }
                    break;
                case 17:
                    //复活礼包
                    if (isResurrectionPackage && isGiveAward)
                    {
                        giveAward = WordConfig.addUserItem(item.chargeAward);
                        PlayerData.self.onSusuivalSuccuss();
                        addSusuivalCount();


                    }
                    else
                    {
                        Debug.Log("normalGive");
                        giveAward = WordConfig.addUserItem(item.chargeAward);
                        UIManager.self.ShowAlertTipWithPic(str, 3.0f);

                        Debug.Log("PlayerData.self.isSellPayment() : " + PlayerData.self.isSellPayment());

                        // For a sell-payment purchase the sell button on the main panel is hidden
                        // after the award.
                        if (buyType == BuyType.AddSellPayment)
                        {
                            Debug.Log("isSellPayment");
                            MainUI.self.sellpaymentBtn.SetActive(false);
                            giveAward = WordConfig.addUserItem(item.chargeAward);
                        }
                    }
                    break;
                case 16:
                    giveAward = WordConfig.addUserItem(item.chargeAward);

                    //领取完奖励后出现购买界面
                    if (RewardUI.instance != null && RewardUI.instance.gameObject.activeInHierarchy)
                    {
                        RewardUI.instance.ControlGameRewardCount();
                        RewardUI.instance.OnClose();
                    }
                    else
                    {
                        UIManager.self.ShowAlertTipWithPic(str, 3.0f);
                    }
                    break;
                case 20:
                    // Grants the award, revives and adds to the daily revive count.
                    giveAward = WordConfig.addUserItem(item.chargeAward);    //额外奖励
                    PlayerData.self.onSusuivalSuccuss();
                    addSusuivalCount();
                    break;
                case 21:                  //加载完数据后更新
                    giveAward = WordConfig.addUserItem(item.chargeAward);    //额外奖励
                    break;

                   
                case 22:
                    giveAward = WordConfig.addUserItem(item.chargeAward);
                    if (RewardUI.instance != null && RewardUI.instance.gameObject.activeInHierarchy)
                    {
                        RewardUI.instance.ControlGameRewardCount();
                        RewardUI.instance.OnClose();
                    }
                    else
                    {
                        UIManager.self.ShowAlertTipWithPic(str, 3.0f);
                    }
                    break;
                // These charges share the plain path: grant the award and show the tip.
                case 26:
                case 30:
                case 31:
                case 32:
                case 34:
                case 35:
                    giveAward = WordConfig.addUserItem(item.chargeAward);
                    UIManager.self.ShowAlertTipWithPic(str, 3.0f);
                    break;
                case 28:
                    giveAward = WordConfig.addUserItem(item.chargeAward);
                    // With the red envelope panel open, every held prop string is granted and a
                    // marker string is appended for the tip list. The tip shows for 1 second, and
                    // a coroutine resets the panel after 2.
                    if (UIManager.self.RedEnvolopePanel.activeInHierarchy)
                    {
                        for (int i = 0; i < RedEnvolopeUI.self.propsTemp.Count; i++)
                        {
                            WordConfig.addUserItem(RedEnvolopeUI.self.propsTemp[i]);
                        }
                        RedEnvolopeUI.self.propsTemp.Add("4_4_0");
                        UIManager.self.ShowAlertTipWithPic(RedEnvolopeUI.self.showRewardTips(), 1f);
                        RedEnvolopeUI.self.StartCoroutine(RedEnvolopeUI.self.initStateAfterTips(2f));
                    }
                    break;
                case 36:
                    giveAward = WordConfig.addUserItem(item.chargeAward);
                    // Same as 22 but with no tip when the reward panel is closed.
                    if (RewardUI.instance != null && RewardUI.instance.gameObject.activeInHierarchy)
                    {
                        RewardUI.instance.ControlGameRewardCount();
                        RewardUI.instance.OnClose();
                    }
                    break;
                case 37:
                    giveAward = WordConfig.addUserItem(item.chargeAward);
                    //双礼包购买成功后的新手引导
                    if (DoubleGiftBoxUI.instance != null && DoubleGiftBoxUI.instance.gameObject.activeSelf)
                    {
                        PlayerUtils.Save("isClickChargeDrawed",1);
                        
                        DoubleGiftBoxUI.instance.OnBuyGiftResult(true);
                    
                    }
                    //双礼包成功后的新手大礼包
                    if (New_ClickResurrectionUI.self != null && New_ClickResurrectionUI.self.gameObject.activeInHierarchy)
                    {
                        PlayerUtils.Save("isClickChargeDrawed", 1);
                        New_ClickResurrectionUI.self.onSuccess();
                    }
                    ////复活礼包成功后的复活流程
                    if (ResurrectionUI.self != null && ResurrectionUI.self.gameObject.activeInHierarchy)
                    {
                        Debug.Log("ResurrectionUI-----------" + ResurrectionUI.self.gameObject.activeInHierarchy);

                        PlayerData.self.onSusuivalSuccuss();
                        //通知server玩家已复活一次
                        addSusuivalCount();
                        PlayerUtils.Save("isClickChargeDrawed", 1);
                        //复活成功后首次，可再次弹起复活界面
                        PlayerPrefs.SetInt("isShowFirstResurrection", 0);
                        UIManager.self.ShowPanel(UIManager.self.RescurrectionUI, false);

                    }
                    if (UIManager.self.CoinShopUI.activeInHierarchy)
                    {
                        //购买成功后领取天使礼包
                        PlayerUtils.Save("isGetTianshiGiff", 1);
                    }
                    if (LimitGift.instance != null && LimitGift.instance.gameObject.activeInHierarchy)
                    {
                        Debug.Log("LimitGift--------------" + LimitGift.instance.gameObject.activeInHierarchy);
                        UIManager.self.ShowPanel(LimitGift.instance.gameObject, false);
                    }
                    break;
                case 38:
                case 39:
                case 40:
                    giveAward = WordConfig.addUserItem(item.chargeAward);
                    // Only needs RewardUI to exist, not to be active, unlike the other reward
                    // cases.
                    if (RewardUI.instance != null)
                    {
                        RewardUI.instance.ControlYiyuanRewardCount();
                        RewardUI.instance.OnClose();
                    }
                    UIManager.self.ShowAlertTipWithPic(str, 3.0f);
                    // The extra fixed item is granted once and the flag cleared, so later charges
                    // in this group do not repeat it.
                    if (isPushChargeID)
                    {
                        isPushChargeID = false;
                        WordConfig.addUserItem("4_10");
                    }
                    break;
                
                case 41:
                    giveAward = WordConfig.addUserItem(item.chargeAward);
                    // The reward panel takes priority; the coin shop tip shows only when that
                    // panel is closed.
                    if (RewardUI.instance != null && RewardUI.instance.gameObject.activeInHierarchy)
                    {
                        Debug.Log("Rewardui----------" + RewardUI.instance.gameObject.activeInHierarchy);
                        RewardUI.instance.ControlGameRewardCount();

                        RewardUI.instance.OnClose();
                    }
                    else if (UIManager.self.CoinShopUI != null && UIManager.self.CoinShopUI.activeInHierarchy)
                    {
                        Debug.Log("CoinShopui----------" + UIManager.self.CoinShopUI.activeInHierarchy);
                        UIManager.self.ShowAlertTipWithPic(str, 3.0f);
                    }


                    break;
                
                case 628:
                    //鞋子一键满级：当前鞋子直接升到满级（SHOES_UPGRADE_EVENT）
                    if (ShoesUI.instance != null)
                    {
                        ShoesUI.instance.PayMaxSuccess();
                    }
                    break;
                case 629:
                    //鞋子礼包：解锁全部鞋子
                    for (int i = 0; i < ShoesUI.GetShoesCount(); i++)
                    {
                        PlayerData.self.SetShoesUnlock(i);
                    }
                    if (ShoesUI.instance != null && ShoesUI.instance.gameObject.activeInHierarchy)
                    {
                        ShoesUI.instance.ReflashUI();
                    }
                    UIManager.self.ShowPanel(UIManager.self.ShoesGiftUI, false);
                    break;
                case 42:
                case 43:
                    Debug.Log("chargeID 42 or 43--------------------------------");
                    giveAward = WordConfig.addUserItem(item.chargeAward);
                   
                    // Refreshes whichever shop panels are visible so they show the new balance.
                    if (PearlShopUI.instance != null && PearlShopUI.instance.gameObject.activeInHierarchy)
                    {
                        PearlShopUI.instance.Refresh();
                    }
                    if (JewelUI.instance != null && JewelUI.instance.gameObject.activeInHierarchy)
                    {
                        JewelUI.instance.Refresh();
                    }
                    // Bought from the monthly card panel: the card starts its 30 days.
                    if (CUPayMonthlyUI.instance != null && CUPayMonthlyUI.instance.gameObject.activeInHierarchy)
                    {
                        CUPayMonthlyUI.instance.PaySuccess();
                    }
                    // When the purchase came from the jewel result screen, it logs, resets the
                    // jewel count and swaps that screen for the jewel panel.
                    if (JewelManager.instance.isFromResultUI)
                    {
                        //统计日志 购买道具钻石  钻石
                        PlatformSDKManager.instance.aldeniaSdk.sendCompetitionLog(106);
                        JewelManager.instance.isShowJewelResultUI = false;
                        JewelManager.instance.resetGetJewelCount();
                        JewelManager.instance.jewelImpl.CloseJewelResultUI();
                        JewelManager.instance.jewelImpl.OpenJewelUI();

                    }
                    if (JewelManager.instance.isFromLackFragmentUI)
                    {
                        JewelManager.instance.isFromLackFragmentUI = false;
                        JewelManager.instance.jewelImpl.CloseLackFragmentUI();
                    }
                    UIManager.self.ShowAlertTipWithPic(str, 3.0f);
                    break;
                case 44:
                    //支付购买宠物
                    if (PetUI.self != null)
                    {
                        PetUI.self.OnSucessFullPet();
                    }

                    break;
                case 46:
                    //购买角色后领取任务奖励
                    if (ChristmasRewardUI.instane != null && ChristmasRewardUI.instane.mIsFromChirstmasUI == true)
                    {
                        ChristmasRewardUI.instane.BuyRoleSuccess();

                    }
                    giveAward = WordConfig.addUserItem(item.chargeAward);
                    if (UIManager.self.RedEnvolopePanel.activeInHierarchy)
                    {
                        for (int i = 0; i < RedEnvolopeUI.self.propsTemp.Count; i++)
                        {
                            WordConfig.addUserItem(RedEnvolopeUI.self.propsTemp[i]);
                        }
                        RedEnvolopeUI.self.propsTemp.Add("4_9_0");
                        UIManager.self.ShowAlertTipWithPic(RedEnvolopeUI.self.showRewardTips(), 1f);
                        RedEnvolopeUI.self.StartCoroutine(RedEnvolopeUI.self.initStateAfterTips(2f));
                    }

                    break;
                case 45:
                    giveAward = WordConfig.addUserItem(item.chargeAward);
                    if (UIManager.self.RedEnvolopePanel.activeInHierarchy)
                    {
                        for (int i = 0; i < RedEnvolopeUI.self.propsTemp.Count; i++)
                        {
                            WordConfig.addUserItem(RedEnvolopeUI.self.propsTemp[i]);
                        }
                        RedEnvolopeUI.self.propsTemp.Add("4_8_0");
                        UIManager.self.ShowAlertTipWithPic(RedEnvolopeUI.self.showRewardTips(), 1f);
                        RedEnvolopeUI.self.StartCoroutine(RedEnvolopeUI.self.initStateAfterTips(2f));
                    }
                    break;
                  
                default:
                    // Any charge index without its own case just grants its award.
                    giveAward = WordConfig.addUserItem(item.chargeAward);
                    break;
            }

            //购买大额奖励
            if (PlatformSDKManager.instance.aldeniaSdk.discountStr != "")
            {
                WordConfig.giveDiscountAward(PlatformSDKManager.instance.aldeniaSdk.discountStr);
                PlatformSDKManager.instance.aldeniaSdk.discountStr = "";
            }

            // A limited SDK state returns before the charge log, the chargeUI reset and the
            // DeathRelay check.
            if (instance.paymentSdk.isLimit == 1)
            {
                return;
            }

            //埋点 Purchased 除了和支付有关非计费代码外，其它代码均放在埋点代码之前，并且支付失败也不会进行埋点操作
            PlatformSDKManager.instance.sendChargeLog(paymentSdk.curChargeindex);
        }
        else if (result != -1)
        {
            // Results other than 1, 999 and -1 reach this branch; -1 gets none of this handling.
            if (PlatformSDKManager.instance.aldeniaSdk.discountStr != "")
            {
                PlatformSDKManager.instance.aldeniaSdk.discountStr = "";
            }
            // Charge index 6 reports a failed revive purchase.
            if (paymentSdk.curChargeindex == 6)
                PlayerData.self.onSusuivalFault();   // 购买复活失败

            // With the int overload this gives 0–99, so the lottery is offered about 30% of the
            // time, and only when neither the coin shop nor the red envelope panel is open.
            int rand = Random.Range(0, 100);
            if (rand < 30)
            {
                if (!UIManager.self.CoinShopUI.activeInHierarchy &&
                    !UIManager.self.RedEnvolopePanel.activeInHierarchy && PlatformSDKManager.instance.aldeniaSdk.IsShowLottery())
                    UIManager.self.ShowPanel(UIManager.self.LotteryUI, true);
            }

            // If the red envelope panel is open with its lucky bag button hidden, the button
            // returns when is_ShowLuckBag is set.
            if (UIManager.self.RedEnvolopePanel.activeInHierarchy)
            {
                if (!RedEnvolopeUI.self.btn_DrawLuckyBag.activeInHierarchy)
                {
                    if (RedEnvolopeUI.is_ShowLuckBag)
                    {
                        RedEnvolopeUI.self.btn_DrawLuckyBag.SetActive(true);
                    }
                }
            }
        }

        // Reached by 999, by -1, by other failures, and by successes that did not return early.
        chargeUI = UITag.None;


        // After a success, an open death relay panel confirms its role or infinite purchase.
        if (result == 1)
        {
            //死亡赛跑购买按键
            if ((DeathRelayManager.instance.isDeathUIBuyRole || DeathRelayManager.instance.isDeathUIBuyInfinite) && DeathrelayUI.instance!=null && DeathrelayUI.instance.gameObject.activeInHierarchy)
            {
                DeathrelayUI.instance.OnSure();
            }
        }
    }

    /// <summary>
    /// 是否是随机抽奖计费点
    /// </summary>
    /// <param name="id">道具ID</param>
    /// <returns>返回是否为随机抽奖计费点ID</returns>
    public bool IsRandomLotteryID(int id)
    {
        // Returns true only for the nine ids listed.
        switch (id)
        {
            case 17:
            case 18:
            case 21:
            case 23:
            case 24:
            case 25:
            case 27:
            case 29:
            case 32:
                return true;
        }
        return false;
    }


    void addSusuivalCount()
    {
        // Stores the day of the month and the count as one encoded string. Example: the 7th with
        // count 3 stores the encoding of "7_3".
        susuivalCount++;
        PlayerPrefs.SetString("susuivalCount", MD5Code.Encode(System.DateTime.Now.Day + "_" + susuivalCount));
    }


    /// <summary>
    /// 复活礼包是否免费
    /// </summary>
    /// <returns></returns>
    bool checkIsSusuivalFree()
    {
        // The default encodes day -1, which no real day matches, so a missing entry counts as zero
        // revives.
        string str = MD5Code.Decode(PlayerPrefs.GetString("susuivalCount", MD5Code.Encode("-1_0")));
        string[] temp = str.Split('_');

        // int.Parse throws when the decoded text has no number before the underscore.
        int day = int.Parse(temp[0]?? "");
       

        // A stored day different from today resets the count. Otherwise the stored count is
        // loaded, replacing the in-memory value that addSusuivalCount continues from.
        if (day != System.DateTime.Now.Day)
            susuivalCount = 0;//如果不是这一天，计次为零
        else
            susuivalCount = int.Parse(temp[1] ?? "");

        Debug.Log(temp[0] + "," + susuivalCount);

        // Returns true from 15 on. Example: "7_15" on the 7th gives true, while the same entry on
        // the 8th resets to 0 and gives false.
        if (susuivalCount >= 15)
          return true;      //已用完免费次数

        return false;
    }

    //金币消费
    public bool costCoin(int needCoinNum)
    {
        // A cost of zero succeeds. Example: 100 coins and a cost of 100 leave 0 and return true.
        if (PlayerData.Coin >= needCoinNum)
            PlayerData.self.AddCoin(-needCoinNum);
        else
            return false;
        return true;
    }

    //瓜子消费
    public bool costMelon(int needMelonNum)
    {
        // Unlike costCoin, a zero cost is refused here. GetPayType never picks melons for an item
        // whose melon price is not positive.
        if (needMelonNum == 0)
        {
            return false;
        }
          
        if (PlayerData.Melon >= needMelonNum)
            PlayerData.self.AddMelon(-needMelonNum);
        else
            return false;
        return true;
    }

    //蜜桃消费
    public bool costPeach(int needPeachNum)
    {
        // Same rules as costMelon: zero is refused, and the balance only changes when it covers
        // the cost.
        if (needPeachNum == 0)
        {
            return false;
        }

        if (PlayerData.Peach >= needPeachNum)
            PlayerData.self.AddPeach(-needPeachNum);
        else
            return false;
        return true;
    }


}
