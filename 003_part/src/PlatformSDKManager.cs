/*
 * Acts as a singleton hub that forwards game events (scores, task, item, charge and pet logs,
 * login, ranks) to the AldeniaSDK component and payments to PaymentSDK. Awake records the instance
 * and takes sibling components; Start then adds a channel SDK component chosen by
 * scriptDefineSymbol and runs the startup sequence, which needs that component to exist.
 * initSDKManager stores the charge and exchange callbacks that activityCallback later invokes, and
 * opens the main UI at once or, for the Tieba channel, only once loginTieBaSuccess is called.
 * Incoming string messages carrying coins, diamonds, tickets and items are parsed and applied to
 * PlayerData.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using BearGame;
using GameData;

public class PlatformSDKManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; the Instance property looks it up by GameObject name if Awake has not run
    /// yet.
    /// </summary>
    public static PlatformSDKManager instance;
    /// <summary>
    /// Compared with channel names to pick the channel SDK component and to choose branches during
    /// startup.
    /// </summary>
    public string scriptDefineSymbol;
    public AldeniaSDK aldeniaSdk;
    public SendLogManager sendLogManager;
    public PaymentSDK paymentSdk;
    string mPayOrderId = "";
    //分享文本信息
    public string shareInfo;
    public string userInfoJson;

    public Vector2 mScrollPosition;
    bool mIsLandscape;

    /// <summary>
    /// showAlert only reaches Android while this is false; it starts as true.
    /// </summary>
    private bool isEditor = true;
	public bool is360Chanel=false;
	public BaseSDK channelSDK = null;
    /// <summary>
    /// Filled by onGameOver from its addScore argument.
    /// </summary>
    public int mAddScore = 0;//用于记录玩家此次获得的成就值
	
    /// <summary>
    /// 完成支付用以回调
    /// </summary>
    [HideInInspector]
    public MCallback chargePage = null;
    [HideInInspector]
    public MCallback exchangePage = null;
    public delegate void MCallback();

	
	public void getRechangeInfo(string phone, int imgId, int imgCount)
	{
        aldeniaSdk.getRechangeInfo(phone, imgId, imgCount);
	}
	
	public void updateAldeniaNickName(string nickName)
	{
        aldeniaSdk.updateNickName(nickName);
	}
	
	public void submitGameScore(string score)
	{
        aldeniaSdk.addRankData(score);
	}
	
	public void getRankReward(string phone)
	{
        aldeniaSdk.getRankReward(phone);
	}
	
	/// <summary>
	/// The score is sent as a string to the rank data first, then the play log gets the full set of
	/// values.
	/// </summary>
	public void onGameOver(int score, int distance, int revieveCount, string heroId, int addScore = 0, int coin=0)
    {
        mAddScore = addScore;
        submitGameScore(score + "");
        aldeniaSdk.sendPlayLog(score, distance, revieveCount, heroId,coin);
	}
	
	/// <summary>
	/// 登陆
	/// </summary>
	public void Login()
    {
        aldeniaSdk.login();
    }

    public bool IsLogin()
    {
        return aldeniaSdk.isLogin();
    }
    
	
	public void get360Rank()
	{
	}

    /// <summary>
    /// 主界面的排行榜
    /// </summary>
    public void getRealRank(int type)
    {
        aldeniaSdk.getGameRank(type);
    }
	
	public void call360Quit(){
	}
	
	public void costCoin(int item)
	{
	}
	
	public void taskComplete(int taskId)
	{
		aldeniaSdk.sendTaskLog(taskId);
    }

    //上传使用道具的统计（复活和双倍）
    public void useItem(int itemId)
    {
        aldeniaSdk.useItem(itemId);
    }
	
	/// <summary>
	/// 重置玩家信息
	/// </summary>
	public void resetPlayInfo()
	{
		aldeniaSdk.resetPlayInfo();
	}
	
	//start payment
	public void startPayment(int chargePoint,PaymentSDK.CallBackFunc payCallback)
	{
		paymentSdk.startPayment(chargePoint, payCallback);
	}
	
	//发送充值统计
	public void sendChargeLog(int chargePoint)
	{
		aldeniaSdk.sendChargeLog(chargePoint);
	}

    //发宠物实验统计id为4（开始实验，敬请期待）
    public void SendPetLog1(int chargePoint)
    {
        aldeniaSdk.sendPetLog1(chargePoint);
    }

    //发宠物实验统计id为5
    public void SendPetLog2(int chargePoint)
    {
        aldeniaSdk.sendPetLog2(chargePoint);
    }

    public void initSDKManager(MCallback _chargePage, MCallback _exchangePage)
    {
        Debug.Log("initSDKManager");
        chargePage = _chargePage;
        exchangePage = _exchangePage;
        // For Tieba the main UI is held back; the channel login is started and loginTieBaSuccess
        // opens the UI instead.
        if (instance.scriptDefineSymbol != "Channel_Tieba")
            initMainGameUI();
        else
            channelSDK.loginSDK();
    }

    /// <summary>
    /// Hides loading, shows main and seven-day panels, checks sign-in, shows ads only for the
    /// TecentAdvertisement symbol, starts music, initializes payments, then schedules GetActivity.
    /// </summary>
    public void initMainGameUI()
    {
        UIManager.self.ShowPanel(UIManager.self.LoadingUI, false);
        UIManager.self.ShowPanel(UIManager.self.MainUI, true);
        UIManager.self.ShowPanel(UIManager.self.sevenDayRewardUI.gameObject, true);
        SignInManager.Instance.isShowSignInPanel();
        if (instance.scriptDefineSymbol == "Channel_TecentAdvertisement")
        {
            PaymentManagerDemo.instance.paymentSdk.showBannerAd();
            PaymentManagerDemo.instance.paymentSdk.showInterstitialAd();
        }
        MusicManager.self.PlayHouseMusic();
        PaymentManagerDemo.instance.paymentSdk.initSDK();
        StartCoroutine(GetActivity());
    }

    public void loginTieBaSuccess()
    {
        initMainGameUI();
    }

    public static PlatformSDKManager Instance
    {
        get
        {
            if (instance == null)
            {
              
                instance = GameObject.Find("SDKLinkUI").GetComponent<PlatformSDKManager>();
            }
            return instance;
        }
    }
   
    private void initChannelSDK()
    {
        Debug.Log("initChannelSDK");
		// Each case assigns channelSDK, and unknown symbols get a plain BaseSDK; two channel pairs
		// share one component type.
		switch(scriptDefineSymbol)
        {
            case "Channel_Baidu":
                channelSDK = gameObject.AddComponent<BaiduSDK>() as BaiduSDK;
                break;
            case "Channel_BaiduMM":
                channelSDK = gameObject.AddComponent<BaiduSDK>() as BaiduSDK;
                break;
            case "Channel_Wandoujia":
                channelSDK = gameObject.AddComponent<WandoujiaSDK>() as WandoujiaSDK;
                break;
            case "Channel_Qihoo":
            case "Channel_Qihoo_old":
                channelSDK = gameObject.AddComponent<QihooSDK>() as QihooSDK;
                break;
            case "Channel_Tieba":
                channelSDK = gameObject.AddComponent<TiebaSDK>() as TiebaSDK;
                break;
            case "Channel_QGame":
                channelSDK = gameObject.AddComponent<QGameSDK>() as QGameSDK;
                break;
            case "Channel_Tencent":
                channelSDK = gameObject.AddComponent<TencentSDK>() as TencentSDK;
                break;
            case "Channel_TencentTV":
                channelSDK = gameObject.AddComponent<TencentTVSDK>() as TencentTVSDK;
                break;
            case "Channel_CM":
                channelSDK = gameObject.AddComponent<CMSDK>() as CMSDK;
                break;
            case "Channel_MiChunJing":
                channelSDK = gameObject.AddComponent<XiaomiSDK>() as XiaomiSDK;
                break;
            default:
			channelSDK = gameObject.AddComponent<BaseSDK>() as BaseSDK;
                break;
        }
		if(channelSDK != null)
			channelSDK.initSDK();
		Debug.Log("initChannelSDK__Success__"+channelSDK+"__"+ channelSDK.ToString());
    }
	
	/// <summary>
	/// Types 1 and 2 do nothing if their callback was never stored; type 3 opens a fixed web page;
	/// other values are ignored.
	/// </summary>
	public void activityCallback(int type){
		
		if(type == 1&& chargePage != null){
			//直接跳转充值面板
			chargePage();

		}else if (type == 2&& exchangePage != null){
			//直接跳转兑换面板
			exchangePage();

		}else if (type == 3) {
				//内嵌打开页面
            Application.OpenURL ("https://act.jb.360.cn/hd/201503/saolei/activity/share.html");
		}
	}
	
	/// <summary>
	/// Calls the Java method unityCallShowAlert on the current Android activity obtained through
	/// UnityPlayer.
	/// </summary>
	public void showAlert(string info)
	{
		if(!isEditor){
		AndroidJavaClass ajc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject jo = ajc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("unityCallShowAlert",info);
		}
	}

    
    private void OnGUI()
    {
        int buttonWidth = Screen.width / 3;
        int buttonheight = Screen.width / 4;
        int arrow_width = 80;
        int arrow_height = 50;
        int vWidth = Screen.width / 5;

        GUIStyle fontStyle = new GUIStyle(GUI.skin.GetStyle("Button"));
        fontStyle.fontSize = 18;

        GUIStyle fontStyle1 = new GUIStyle(GUI.skin.GetStyle("Label"));
        fontStyle1.fontSize = 22;
        fontStyle1.alignment = TextAnchor.MiddleCenter;

        mScrollPosition = GUILayout.BeginScrollView(mScrollPosition, GUILayout.Width(Screen.width));

        fontStyle1.fontSize = 18;
        fontStyle1.alignment = TextAnchor.UpperLeft;
        GUILayout.BeginHorizontal();
        GUILayout.EndHorizontal();

        GUILayout.EndScrollView();
    }

    void onPaymentBack(int result)
    {
        if(result == 999)
        {
            //支付宝小额
        }else if(result == 1)
        {
            //支付成功
        }else if(result == -1)
        {
            //支付取消
        }
          
    }

    /// <summary>
    /// Components come from the same GameObject; Start's startup sequence uses aldeniaSdk right
    /// after.
    /// </summary>
    void Awake()
    {
        instance = this;
        aldeniaSdk = GetComponent<AldeniaSDK>();
        sendLogManager = GetComponent<SendLogManager>();
    }

    void Start()
    {
        // Must come first: initGameCenterSDK calls channelSDK.showNotice.
        initChannelSDK();
        initGameCenterSDK();
    }
    void initPaymentSDK()
    {
        // This is where the paymentSdk field used by startPayment is assigned.
        paymentSdk = GetComponent<PaymentSDK>();
        paymentSdk.initPaymentSDK();
    }

    //接收场道末的金币数据
    public void AddCoin(string num)
    {
        Debug.Log("AddCoin:" + num);
        // int.Parse throws on text that is not a whole number.
        int coinNum = int.Parse(num);
        PlayerData.self.AddCoin(coinNum);
    }
    //接收场道末的金币数据
    public void AddCoinAndCostTicket(string data)
    {
        Debug.Log("AddCoinAndCostTicket:" + data);
        // Expects "<ticket>_<coins>", e.g. "7_300": SetTicket(7, 0), 300 coins added, then the
        // puzzle UI gets a "Fresh" message; any other part count is ignored.
        string[] arr = data.Split('_');
        if(arr.Length == 2)
        {
            ItemDropMgr.SetTicket(int.Parse(arr[0]),0);
            int coinNum = int.Parse(arr[1]);
            PlayerData.self.AddCoin(coinNum);
            UIManager.self.PuzzleUI.SendMessage("Fresh");
        }
    }
    public void AddDidmondCostTicket(string data)
    {
        Debug.Log("AddDidmondCostTicket:" + data);
        // Same "<ticket>_<amount>" format as AddCoinAndCostTicket, but adds diamonds and refreshes
        // no UI.
        string[] arr = data.Split('_');
        if(arr.Length == 2)
        {
            ItemDropMgr.SetTicket(int.Parse(arr[0]),0);
            int didNum = int.Parse(arr[1]);
            PlayerData.self.AddDiamond(didNum);
        }
    }

    public void AddDidmond(string num)
    {
        Debug.Log("AddDidmond:" + num);
        int didNum = int.Parse(num);
        PlayerData.self.AddDiamond(didNum);
    }
    
    /// <summary>
    /// 接受所有发放的道具
    /// </summary>
    /// <param name="item"></param>
    public void AddItem(string item)
    {
        // Expects "id_num" pairs joined by commas, e.g. "3_2,5_1" gives AddItemForSDK(3, 2) then
        // (5, 1); a piece without '_' throws on item_num[1].
        string[] items = item.Split(',');
        for (int i = 0; i < items.Length; i++)
        {
            string n = items[i].ToString();
            string[] item_num = n.Split('_');
            string itemID = item_num[0].ToString();
            string num = item_num[1].ToString();
            PlayerData.self.AddItemForSDK(int.Parse(itemID), int.Parse(num));
        }
    }


    /// <summary>
    /// 游戏接收这些参数
    /// </summary>
    public void initGameCenterSDK()
    {
        // Step logs 3 and 4 bracket the sequence; the Aldenia SDK is initialized before its
        // queries, and channel notices 1 and 2 come last.
        if (instance.scriptDefineSymbol == "Channel_yidong")
            PaymentManagerDemo.instance.paymentSdk.initPlayRec();
        
        DevieceLogManager.instance.sendStepLog(3);
        Debug.Log("initGameCenterSDK.");
        PaymentManagerDemo.instance.initConfig();
        aldeniaSdk.initSDK();
        
        aldeniaSdk.initLogFlag();
        aldeniaSdk.getUid();
        aldeniaSdk.getPackageListData();
        aldeniaSdk.getChannelID();
        aldeniaSdk.getCollectionData();

        channelSDK.showNotice(1);
		channelSDK.showNotice(2);
        DevieceLogManager.instance.sendStepLog(4);
    }

    IEnumerator GetActivity()
    {
        Debug.Log("GetActivity start");
        // Delays the activity request by 0.3 seconds after the main UI is opened.
        yield return new WaitForSeconds(0.3f);
        aldeniaSdk.getActivity();
        Debug.Log("GetActivity end");
    }

    
    void init360PaySDK()
    {
    }
    
    public bool IsQihooChannel()
    {
        // Both Qihoo symbols map to the same channel component in initChannelSDK.
        return scriptDefineSymbol == "Channel_Qihoo" || scriptDefineSymbol == "Channel_Qihoo_old";
    }

}
