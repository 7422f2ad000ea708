/*
 * Connects the game to a Java SDK class through AndroidJavaClass static calls, and also holds the
 * CompetitionData type that competition replies fill. initSDK creates mJavaClass, so it has to run
 * before the methods that call into Java. Most requests pass the name of a handler here. That
 * handler later gets a JSON string, parses it with MiniJSON and writes the result into fields of
 * this class or into game singletons such as ChallengeManger, UIManager and PaymentManagerDemo.
 * Awake restores server switches cached in PlayerPrefs, and onGotPackageListData overwrites them
 * from the server's startup config, saving some of them back. On the Windows editor several
 * requests build sample rankings locally instead of calling Java.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MiniJSON;
using System.IO;
using System;

/// <summary>
/// Bridge between the game and the Java class com.aldenia.gamecenter.sdk.offline.api.SdkAPI. Many
/// calls pass a method name of this component as a string, such as "onGotRankInfo", and the Java
/// side is expected to call that method back by name. Renaming any public on... handler therefore
/// cuts off its reply without any compile error. Most handlers take the reply as a string, and an
/// empty string means no data.
/// </summary>
public class AldeniaSDK : MonoBehaviour
{
    /// <summary>
    /// Handle on the Java SDK class. It stays null until initAPI runs, which is why many calls
    /// check it before calling.
    /// </summary>
    private AndroidJavaClass mJavaClass;
    /// <summary>
    /// One flag per log id, filled by onGotInitLog. sendTaskLog reads the entry at logId - 1 and
    /// sends only when it is 1. While the array is null, every task log is sent.
    /// </summary>
    private int[] logsFlag;
    // The page a log reports, numbered as the charge and cost logs number screens (UITag). Kept
    // inside this class so that it does not hide UnityEngine.LogType elsewhere.
    public enum LogType
    {
        Challenge = UITag.ChallengeNewUITag,
    }
    /// <summary>
    /// Holder object made for the current activity image in onGotActivityData. Each reply that has
    /// an image destroys the old holder and makes a new one.
    /// </summary>
    private GameObject activityImage;
    /// <summary>
    /// Position reference for the activity image holder, which is placed 0.5 left of, 0.5 below and
    /// 1.5 in front of this camera.
    /// </summary>
    public Camera mCamera;
    /// <summary>
    /// Replaced whenever a rank reply carries a "reward" key. A reply without one leaves the
    /// previous reward in place.
    /// </summary>
    public AldeniaReward reward;
    public Material imageMaterail;
    /// <summary>
    /// Object whose renderer gets the downloaded activity texture in loadActivityImg.
    /// onActivityClick destroys it.
    /// </summary>
    public GameObject activityImg;
    /// <summary>
    /// UI texture that shows the logo LoadImg reads from disk. It is left unchanged when it is null
    /// or when loading fails.
    /// </summary>
    public UITexture texActLogo;
    /// <summary>
    /// Texture decoded by LoadImg. It is set to null when reading the file throws.
    /// </summary>
    private Texture2D mTexLogoRes;
    private float cameraDeepth;
    /// <summary>
    /// Text after the '=' on the first line of the bundled apk_info.txt that starts with "time".
    /// ReadConfig sets it, and GetSignedDay parses it as a date. It stays null until that coroutine
    /// finishes or when the file cannot be read.
    /// </summary>
    private string mPackageInstancelTime;
    /// <summary>
    /// Created on the first openTencentH5Page call and kept for later calls.
    /// </summary>
    private AndroidJavaClass tencentLTSDK = null;
    /// <summary>
    /// Passed unchanged to the Java showH5Page call.
    /// </summary>
    private string gameName = "xiongdakuaipao";
    /// <summary>
    /// Last position for which IsShowSmallAmountGift returned true.
    /// </summary>
    public int smallGiftPos = 0;
    /// <summary>
    /// Diamonds per hour used to speed up hatching. Awake restores it from PlayerPrefs and the
    /// server's petHatchCost replaces it. It is 30 when neither has a value.
    /// </summary>
    public int speedUpDiamondPerHour = 30;
    #region "相关字段"
    /// <summary>
    /// Sent to initAPIT when the Java side is initialised.
    /// </summary>
    public int appId = 0;
    private int type = 1;
    /// <summary>
    /// Starts true and is cleared in Awake on Android. onGotInitLog checks it to choose between the
    /// sample string and the reply.
    /// </summary>
    private bool isEditor = true;
    public int gameId = 1;
    /// <summary>
    /// Last activity parsed by onGotActivityData. onActivityClick does nothing while it is null.
    /// </summary>
    private AldeniaActivity activity = null;
    //临时数据
    private string initStr_editor = "{'status':1,'data':[1,1,1,1,1]}";//奇怪的参数，竟然是对应的一个日志开关表，系统中定义了需要进行传送日志的id
    /// <summary>
    /// Sample activity reply in the shape onGotActivityData parses: data.type, data.image and
    /// data.value.
    /// </summary>
    private string activityStr_editor = "{'data':{'value':'http://baidu.com','type':4,'image':'http://assets.example:8100/images/bear/shop.png'},'status':1}";
    /// <summary>
    /// Sample reply for the recharge amounts list, in the same status/data shape as the others.
    /// </summary>
    private string rechargeStr_editor = "{'status':1,'data':[50,200,500,1000]}";
    private string getCDKeyStr_editor = "{'status':1,'data':[{'type':1,'goodId':1,'num':1},{'type':2,'goodId':1,'num':200}]}";
    private string getPuzzleStr_editor = "{'status':1,'data':7}";
    /// <summary>
    /// Editor sample for the rank reply. On the Windows editor getGameRank passes it to
    /// onGotRankInfo in place of a server call.
    /// </summary>
    private string getRankStr_editor = "{'data':{'myrank':{'score':'7542','nickname':'RunnerOne','rank':1,'time':'20140113'},'images':['http://assets.example:8100/images/rocks_rank/52788764f08f3.png','http://assets.example:8100/images/rocks_rank/5278879e82742.png','http://assets.example:8100/images/rocks_rank/516e55b68baad.png'],'time':449619,'rank':[{'score':7542,'uid':3877268,'nickname':'RunnerOne','rank':1},{'score':1200,'uid':2378764,'nickname':'RunnerTwo','rank':2},{'score':1200,'uid':2378764,'nickname':'RunnerTwo','rank':3},{'score':1200,'uid':2378764,'nickname':'RunnerTwo','rank':4},{'score':1200,'uid':2378764,'nickname':'RunnerTwo','rank':2},{'score':1200,'uid':2378764,'nickname':'RunnerTwo','rank':2},{'score':1200,'uid':2378764,'nickname':'RunnerTwo','rank':2},{'score':1200,'uid':2378764,'nickname':'RunnerTwo','rank':2},{'score':1200,'uid':2378764,'nickname':'RunnerTwo','rank':2},{'score':1200,'uid':2378764,'nickname':'RunnerTwo','rank':2},{'score':1200,'uid':2378764,'nickname':'RunnerTwo','rank':2},{'score':1200,'uid':2378764,'nickname':'RunnerTwo','rank':2},{'score':1200,'uid':2378764,'nickname':'RunnerTwo','rank':2},{'score':1200,'uid':2378764,'nickname':'RunnerTwo','rank':2},{'score':1200,'uid':2378764,'nickname':'RunnerTwo','rank':2},{'score':1200,'uid':2378764,'nickname':'RunnerTwo','rank':2},{'score':1200,'uid':2378764,'nickname':'RunnerTwo','rank':2},{'score':1200,'uid':2378764,'nickname':'RunnerTwo','rank':2},{'score':1200,'uid':2378764,'nickname':'RunnerTwo','rank':2},{'score':1200,'uid':2378764,'nickname':'RunnerTwo','rank':2},{'score':1200,'uid':2378764,'nickname':'RunnerTwo','rank':2},{'score':1200,'uid':2378764,'nickname':'RunnerTwo','rank':2},{'score':1200,'uid':2378764,'nickname':'RunnerTwo','rank':2},{'score':1200,'uid':2378764,'nickname':'RunnerTwo','rank':2},{'score':1200,'uid':2378764,'nickname':'RunnerTwo','rank':2},{'score':1200,'uid':2378764,'nickname':'RunnerTwo','rank':2},{'score':1200,'uid':2378764,'nickname':'RunnerTwo','rank':2},{'score':1200,'uid':2378764,'nickname':'RunnerTwo','rank':2},{'score':1200,'uid':2378764,'nickname':'RunnerTwo','rank':2},{'score':1200,'uid':2378764,'nickname':'RunnerTwo','rank':2},{'score':1200,'uid':2378764,'nickname':'RunnerTwo','rank':2}],'time_str':'124时53分39秒','reward':{'card':{'msg':'恭喜你获得幸运大奖','rank':1},'time':'2014-01-13 16:43:36','game':{'goods':'9_5','gold':300}}},'status':1}";
    /// <summary>
    /// Replaces the putMyReward result in getRankReward whenever the platform is not Android.
    /// </summary>
    private string getRankRewardStr_editor = "{'status':1,'data':{'game':{'gold':100,'money':1000,'goods':'1_2'}}}";
    /// <summary>
    /// Items used in the current run, cleared by resetPlayInfo and counted by useItem. Each item id
    /// appears at most once.
    /// </summary>
    public List<GameItem> costItems = new List<GameItem>();			//道具统计
    /// <summary>
    /// Replaced only when a rank reply carries a myrank object. If the player is unranked, the
    /// previous entry stays.
    /// </summary>
    public AldeniaUserInfo mUserInfo = null;								//自己的排名
    /// <summary>
    /// Rank rows from the last rank reply, in reply order. Rows after a malformed entry keep the
    /// value they had before.
    /// </summary>
    public AldeniaUserInfo[] rankUsersInfo = null;							//排行榜数据
    public int overTime = 0;												//排行榜结束时间，单位为秒
    public string overTimeStr = "";											//格式化的排行榜结束时间
    public string[] rewardImages = null;	
    /// <summary>
    /// Set by resetPlayInfo when a run starts and sent in submitScore's log text.
    /// </summary>
    public string startTime = "";				//开始时间
    /// <summary>
    /// Text shown until getUid or onGotUid stores a real id.
    /// </summary>
    public string uid = "获取失败";							//用户id
    public string nickName = "";
    /// <summary>
    /// The "count" value from the rank reply, or "100000+" when reading that key throws.
    /// </summary>
    public string curUserCount = "";
    public string packageId = "";
    public string packageImgPath = "";
    public bool isUseLocalImg = false;
    /// <summary>
    /// Set by getChannelID. The channel checks below compare it with fixed id strings.
    /// </summary>
    public string chanelId = "";
    /// <summary>
    /// Activity id restored from PlayerPrefs in Awake. getParamJson uses it to report the drop
    /// count for that activity.
    /// </summary>
    public int dropActId = 0;
    [HideInInspector]
    public bool isShowCar = false;
    public bool isPayConfirm = false;
    public bool isShowConfirm = true;
    public bool isShowRewardConfirm = false;
    public bool isShowGetCharge = false;
    public bool isShowRewardLable = false;
    public bool isShowActivityBox = false;
    public bool isShowLackWealthUI = true;
    public bool isPushPetEgg = true;
    public bool isShowBuy = true;
    public bool isPushGuangtouqiang = false;
    public bool isShowDemoGift = true;
    public bool isShowChristmasPetGift = false;
    public bool isShowPayResurrection = true;
    public bool isShowSmallAmountGift = false;
    /// <summary>
    /// Percent chance used by IsShowSmallAmountGift. A roll from Random.Range(0, 100) passes when
    /// it is below this value, so 100 always passes and 0 never does.
    /// </summary>
    public int SmallAmountGiftProbability = 100;
    /// <summary>
    /// When zero or less, IsShowSmallAmountGift always returns false.
    /// </summary>
    public int showSmallAmountGiftCount = 5;
    /// <summary>
    /// Allowed gift positions, split on '_' from the server string. Every entry must parse as an
    /// int once IsShowSmallAmountGift reaches the list.
    /// </summary>
    public string[] SmallAmountGiftPos=null;
    /// <summary>
    /// Server time as "yyyy-MM-dd HH:mm:ss". The date part feeds GetTodayCount and the time part
    /// feeds StartCountDown.
    /// </summary>
    public string datatimes = "";
    public bool localOrChargeGift = false;
    public int NewYearActSwitch = 0;
    public int NewYearActVersion = 0;
    public bool IsPushNewyearAct = false;
    public bool IsShowActBtn = true;
    public bool isOpenSwitchRole = false;
    public bool isXiaomiTest = false;
    public bool isOpenClickResurrection = true;
    public int ClickLimitCounts = 50;
    public bool isDrawLuckyBag = true;
    /// <summary>
    /// Comma-separated pairs joined by '_'. The server's LuckyBagDrawRate replaces this default and
    /// the value is also saved to PlayerPrefs.
    /// </summary>
    public string LuckyBagDrawRate = "1_20,2_40,3_60";
    public bool isLuckyBagByRate = false;
    public bool isRedEnvelopeOpenFailedControl = false;
    public string RedEnvelopeOpenFailedRate = "1_0,2_0,3_0";
    /// <summary>
    /// Time left until midnight as H:MM:SS, rewritten once a second by SetTodayCountDown. Hours are
    /// not zero-padded.
    /// </summary>
    public string todayCountDown = "";
    /// <summary>
    /// Seconds left until midnight. StartCountDown sets it and SetTodayCountDown counts it down to
    /// zero.
    /// </summary>
    private int totalSeconds = 0;
    public bool isShowHiddenRoles = false;
    public bool isShowFIFABall = false;
    public bool isOpenCp = false;
    public bool isOpen360RankPk = false;
    public bool is360RankBounce = false;
    public bool isOpenPk = true;
    public bool isOpenVipGift = false;
    public int version = 0;
    public int petCharge = 0;
    public int submit360Score = 0;
    public string Rank360Time = "11月11日~11月17日";

    //CP条件数据
    private string conditionStr = "";
    /// <summary>
    /// Rebuilt from scratch on every parseCPCondition call, so it never keeps conditions from an
    /// earlier string.
    /// </summary>
    public List<CPCondition> cpConditions = null;
    /// <summary>
    /// First two entries of the startup reply's "charge" list. They keep their old values when the
    /// list has fewer than two entries.
    /// </summary>
    public int showChargeIndex = 0;
    public int showChargeProp = 0;
    /// <summary>
    /// Set from the server's petDistance. 2800 applies until a reply carries that key.
    /// </summary>
    public int firstPackageDis = 2800;
    public bool isShowShare = false;
    public bool isShowBounce = false;
    public bool isFirstShowBounce = false;
    public bool isShowChannelIcon = true;
    public bool isStartFromSDK = false;
    public bool isShowQGameIcon = false;
    [HideInInspector]
    public bool is360RankPkModel = false;
    /// <summary>
    /// Restored in Awake and saved whenever the server sends competitionData.
    /// </summary>
    public int competitionParam = 0;
    public string competitionCondistion = "";
    public bool isjoinComptition = false;
    public bool isOpenRoleBtn = false;
    /// <summary>
    /// Server text of three '_'-separated ints: a percent chance, a click count returned by
    /// ShowDeadGiftBoxClickTimes, and a show limit. Empty means the gift box is off.
    /// </summary>
    private string DeadGiftBox = "";
    /// <summary>
    /// Server override for IsShowLottery: "1" forces it on, any other number forces it off, and
    /// empty falls back to the day rule.
    /// </summary>
    private string ShowCjGifts = "";
    /// <summary>
    /// Server override for UseValidateUI, with the same "1", other number or empty rule.
    /// </summary>
    private string ShowBtUI = "";


    /// <summary>
    /// Coin count passed as the coin value in the play log that addCompetitionData sends.
    /// </summary>
    public int getCoinNum = 0;

    private string msgList = "{'data':[{'id':1407304951,'content':'您在2014.08.04 “PK赛” 模式中获得第一名,赢得','time':'2014-08-06','reward':'1_1_5'}],'status':1}";
    /// <summary>
    /// Sample push for testDiscount. chargeId picks the payment, and data becomes discountStr.
    /// </summary>
    public string discountData = "{'chargeId':7,'data':'8_2,8_3,8_4,3_1000'}";
    /// <summary>
    /// The "data" text of the last discount push. It is stored before the payment starts.
    /// </summary>
    public string discountStr = "";
    private string abc = "{'data':{'gid':2,'myrank':{'score':300,'rank':4},'time':300,'rank':[{'score':'2500','uid':'56834063','nickname':'RunnerThree','rank':1},{'score':'1500','uid':-2000,'nickname':'RunnerFour','rank':2},{'score':'1000','uid':'56825783','nickname':'RunnerFive','rank':3},{'score':'300','uid':'56825783','nickname':'RunnerSix','rank':4},{'score':'140','uid':'56825783','nickname':'RunnerSeven','rank':5}]},'status':1}";

    //争霸赛
    private string signNumData = "{'status':1,'data':{'1':324567,'2':456778,'11':46567,'12':46567,'13':46567,'14':46567,'machId':123456,'cpcount':49893}}";

    //组队报名数据
    private string pkBaomingData = "{'rank':[{'uid':'35807813','nickname':'TesterA','rank':1,'score':'0'},{'uid':'61138706','nickname':'TesterB','rank':2,'score':'0'},{'uid':'61139106','nickname':'TesterC','rank':3,'score':'0'},{'uid':'61137838','nickname':'TesterD','rank':4,'score':'0'},{'uid':'61140972','nickname':'TesterE','rank':5,'score':'0'},{'uid':'61140308','nickname':'TesterF','rank':6,'score':'0'},{'uid':'61103124','nickname':'TesterG','rank':7,'score':'0'},{'uid':'61138840','nickname':'TesterH','rank':8,'score':'0'},{'uid':'2378764','nickname':'TesterI','rank':9,'score':'0'}],'myrank':{'rank':9,'score':0},'gid':270,'time':24080,'status':1,'type':'1','baomin':{'groupId':270,'machId':123456}}";

    //单人PK报名数据
    private string pkSingleBaomingData = "{'type':'11','baomin':{'score':500,'nickname':'TesterJ','uuid':-1845},'status':1}";
    //临时数据

    private Dictionary<string, object> json = null;
    #endregion
    /// <summary>
    /// Set once onGotPackageListData has applied a config that carries a param block and asked
    /// MainUI to refresh.
    /// </summary>
    public bool isGetMainuiSetDate = false;

    public void OpenOnlineChatRoom() {
    }
    public void OnEnable() {
        Debug.Log("AldeniaSDK   OnEnable");
    }
    /// <summary>
    /// Called from the Java side after login. It is forwarded only when a MainUI instance exists.
    /// </summary>
    public void LoginQHSuccess() {
        Debug.Log("LoginQHSuccess, " + MainUI.self);
        if (MainUI.self != null) MainUI.self.on360LoginSuccess();
    }
    public void pushOnAction(int actionId) {
        Debug.Log("pushOnAction:" + actionId);
        // Asks Java to show the start-up ad for a position. Nothing happens before initSDK.
        if (mJavaClass != null) mJavaClass.CallStatic("showInitAdByPositionT", actionId);
    }
    /// <summary>
    /// Entered from the Java side to start a competition run. Both flags are set first so the
    /// screens triggered below see the run as SDK-started. The game center panel is hidden, then
    /// whichever screen is active starts the run: the main UI plays, or the competition count
    /// screen restarts.
    /// </summary>
    public void startCompetitionBySDK() {
        Debug.Log("startCompetitionBySDK");
        isStartFromSDK = true;
        isjoinComptition = true;
        if (UIManager.self.gameCenterUI != null) {
            UIManager.self.ShowPanel(UIManager.self.gameCenterUI.gameObject, false);
        }
        if (UIManager.self.MainUI != null && UIManager.self.MainUI.activeSelf)
        {
            UIManager.self.MainUI.SendMessage("OnMainPlay", SendMessageOptions.DontRequireReceiver);
        }
        if (UIManager.self.competitionCountUI != null && UIManager.self.competitionCountUI.activeSelf) {
            UIManager.self.competitionCountUI.SendMessage("onRestartClick");
        }
    }

    public void openStore(){
        mJavaClass.CallStatic("showStoreT");
    }
    #region "保存道具数据"
    public void getCollectionData() {
        Debug.Log("getCollectionData()");
        // The Java side replies by calling onGotCollectionData by name.
        mJavaClass.CallStatic("getCollectionDataT", "onGotCollectionData");
    }
    public void onGotCollectionData(string data) {
        Debug.Log("onGotCollectionData()");
        Debug.Log(data);
        // An empty reply means no saved collection data, and the jewel state is left as it is.
        if (data.Length == 0) {
            return;
        }
        if (JewelManager.instance != null) {
            JewelManager.instance.ParseDate(data);
        }
    }

    #endregion
    #region "开始游戏操作"
    /// <summary>
    /// Entered from the Java side for a normal run. It follows the same steps as
    /// startCompetitionBySDK but sends OnShop to the main UI and restarts from the score screen.
    /// </summary>
    public void startGameBySDK() {
        isStartFromSDK = true;
        if (UIManager.self.gameCenterUI != null) {
            UIManager.self.ShowPanel(UIManager.self.gameCenterUI.gameObject, false);            
        }
        if (UIManager.self.MainUI != null && UIManager.self.MainUI.activeSelf)
        {
            UIManager.self.MainUI.SendMessage("OnShop", SendMessageOptions.DontRequireReceiver);
        }
        if (UIManager.self.ScoreCountUI != null && UIManager.self.ScoreCountUI.activeSelf){
            UIManager.self.ScoreCountUI.SendMessage("OnRestart");
        }
    }
    public void submitAIScore(string data) {
        // Receives the AI score JSON built in the challenge handlers. A null value is sent as an
        // empty string.
        if (mJavaClass != null) mJavaClass.CallStatic("addScoreByMcT", data ?? "","");
    }
    #endregion
    #region "微信分享"
    /// <summary>
    /// Hands the score to the channel SDK's share call. The reward for sharing comes back through
    /// addUserItem and giveUserReward.
    /// </summary>
    public void shareWechat(int score) {
        Debug.Log("shareWechat");
        PlatformSDKManager.instance.channelSDK.shareBySDK(score);
    }
    private void onIosShareSuccess() {
        Debug.Log("shareSuccess");
    }
    #endregion
    #region "打开qq免费页面"
    public void openQQPage() {
        // Without a connection only the no-internet tip is shown. Otherwise the page opens with
        // the player snapshot from getParamJson("normal").
        if (PaymentManagerDemo.instance.paymentSdk.isHaveInternet == false)
        {
            UIManager.self.internetTipUI.Show();
        }else
        {
            mJavaClass.CallStatic("openQQAction", getParamJson("normal"));
        }
    }
    #endregion
    #region "服务器返回数据"
    public delegate void GetCompetitionDataCallback(CompetitionData data);
	/// <summary>
	/// One object reused across replies, so fields a reply does not set keep their earlier values.
	/// </summary>
	public CompetitionData competitionData;
	/// <summary>
	/// Last callback to receive parsed competition data. onGotRankDataAfterUpload replaces it with
	/// the competition count screen's refreshList.
	/// </summary>
	private GetCompetitionDataCallback comptitionCallback;
	//请求数据
	public void addCompetitionData() {
		
		// The score multiplier adds experience, pet and VIP bonuses to 1. For example, base 1000,
		// level 20 (expAdd 0.2), petAdd 0.1 and vipAdd 0.05 give floor(1000 × 1.35) = 1350. The
		// level is cast to float before dividing, so level 25 gives 0.25 rather than 0.
		float distance = BearUIManager.getInstance().mInf.GetGameDistance();
		float baseScore = (float)BearUIManager.getInstance().mInf.GetGameScore();
		float expAdd = (float)ExpManager.self.curLevel / 100;
		float petAdd = FairyManager.self.scoreAdd;
		float vipAdd = VipManager.instance.getBuffScoreAddVal();
		int totalScore = Mathf.FloorToInt(baseScore * (1 + expAdd + petAdd + vipAdd));

        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("baseScore",baseScore);
        dic.Add("expAdd",expAdd);
        dic.Add("petAdd",petAdd);
        dic.Add("vipAdd",vipAdd);
        dic.Add("distance",distance);
        dic.Add("totalScore",totalScore);
        dic.Add("totalTime",Mathf.FloorToInt(PlayerControl.self.RunTime));
        string jsonStr = Json.Serialize(dic);
        Debug.Log("addCompetitionData");
		if (mJavaClass != null) {
            // The reply comes back to onGotRankDataAfterUpload, which refreshes only the rank
            // part.
            mJavaClass.CallStatic("addScoreT", jsonStr, "Zhengbasai","onGotRankDataAfterUpload");
		}
        // The play log is sent whether or not the Java class exists, using the floored distance
        // and this run's survival count.
        PlatformSDKManager.instance.aldeniaSdk.sendPlayLog(totalScore,Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameDistance()),PlayerData.self.susuivalCount,"",getCoinNum);
    }
    /// <summary>
    /// Handles the rank reply that follows a score upload. It is used only while the competition
    /// count screen is visible; otherwise the reply is dropped.
    /// </summary>
    public void onGotRankDataAfterUpload(string data)
    {
        Debug.Log("onGotRankDataAfterUpload");
        if (UIManager.self.competitionCountUI != null && UIManager.self.competitionCountUI.activeSelf)
        {
            comptitionCallback = UIManager.self.competitionCountUI.GetComponent<CompetitionCountUI>().refreshList;
            // isOnlyRank keeps time, id, image and title from the earlier full reply and refreshes
            // only the ranks.
            parseCompetitionData(data, true);
        }
       
    }
    /// <summary>
    /// A null callback returns before any request, so the reply handler never runs without a
    /// receiver.
    /// </summary>
    public void getCompetitionData (GetCompetitionDataCallback _comptitionCallback) {
		if (_comptitionCallback == null) {
			return;
		}
		comptitionCallback = _comptitionCallback;
		//请求数据
		Debug.Log("getCompetitionData");
		if (mJavaClass != null) {
			mJavaClass.CallStatic("getZhengBaiSaiT","Zhengbasai", "onGotCompetitionData");
		}
	}
  

    /// <summary>
    /// Fills competitionData from a reply and hands it to comptitionCallback. Nothing happens
    /// unless status is 1. Inner data of zero length returns before the callback runs.
    /// </summary>
    private void parseCompetitionData (string data,bool isOnlyRank =false) {
		json = Json.Deserialize(data) as Dictionary<string, object>;
		// Status is compared as text, so a numeric 1 and the string "1" both pass.
		if (json["status"]+"" == "1") {
			if (competitionData == null) {
				competitionData = new CompetitionData();				
			}
			json = json["data"] as Dictionary<string, object>;
			if (json.Count == 0) {
				return;
			}
            if (isOnlyRank == false)
            {
                // These keys are read only for a full reply. A missing key or a non-numeric time
                // throws out of the parse.
                competitionData.overTime = int.Parse(json["time"]+"");
                competitionData.id = json["id"]+"";
                competitionData.imgURL = json["images"]+"";
                competitionData.title = json["title"]+"";
            }
            Dictionary<string,object> myRankJson = json["myrank"] as Dictionary<string,object>;
			List<object> allRankJson = json["rank"] as List<object>;
			// An unranked player gets false instead of an object. The cast then gives null, and
			// the previous mRankInfo stays because competitionData is reused.
			if (myRankJson != null && myRankJson.Count>0 && json["myrank"]+"" != "False" && json["myrank"]+"" != "false") {
				Debug.Log("myrank is not false.");
				competitionData.mRankInfo = new AldeniaUserInfo();
				competitionData.mRankInfo.mySelf = true;
				competitionData.mRankInfo.score = myRankJson["score"]+"";
				competitionData.mRankInfo.rank = int.Parse(myRankJson["rank"]+"");
			}
			if (allRankJson != null && allRankJson.Count>0) {
				// A new array sized to this reply. If a row fails to parse, the rows after it stay
				// null.
				competitionData.otherRankInfos = new AldeniaUserInfo[allRankJson.Count];
				try {
                    AldeniaUserInfo rankInfo;
					int i=0;
					foreach (Dictionary<string,object> rankJson in allRankJson) {
						rankInfo = new AldeniaUserInfo();
						rankInfo.userId = rankJson["uid"]+"";
						rankInfo.nickName = rankJson["nickname"]+"";
						rankInfo.score = rankJson["score"]+"";
						rankInfo.rank = int.Parse(rankJson["rank"]+"");
						competitionData.otherRankInfos[i] = rankInfo;
						i++;
					}
				} catch {
					Debug.Log("allRankJson error.");
				}
			}
			if (comptitionCallback != null) {
				comptitionCallback(competitionData);
			}
		}
	}
	public void onGotCompetitionData (string data) {
		Debug.Log("onGotCompetitionData");
		// An empty reply leaves competitionData and the callback untouched.
		if (data.Length == 0) {
			return;
		}
		GC.Collect();
		parseCompetitionData(data);		
	}
    #endregion
    #region  "360排行榜进入角色界面"
    /// <summary>
    /// Acts only when the mode really changes. Both directions reload role, experience and prop
    /// data so they read the values for the new mode. The flag is read through PlatformSDKManager's
    /// instance, not through this object.
    /// </summary>
    public void Set360RankPkModel(bool v) {
        if (v) {
            if (!(PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)) {
                PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel = true;
                RoleManager.self.Start();
                ExpManager.self.Start();
                PropManager.self.ReadData();
            }
        } else {
            if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel) {
                PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel = false;
                RoleManager.self.Start();
                ExpManager.self.Start();
                PropManager.self.ReadData();
            }
        }
    }
    #endregion
    #region "FIFA管理"
    public bool isJoinFIFA {
        // Stored as 0 or 1 under "isJoinCp". A missing key reads as not joined.
        get {return PlayerPrefs.GetInt("isJoinCp", 0)==1;} //0没参加，1参加。
        set{PlayerPrefs.SetInt("isJoinCp",value==true?1:0);}
    }
    public string clientCpId {
        // Saved immediately on every write. onGotPackageListData compares it with the server's
        // serverCpId.
        get { return PlayerPrefs.GetString("clientCpId", "0"); }
        set {
            PlayerPrefs.SetString("clientCpId", value);
            PlayerPrefs.Save();
        }
    }
    #endregion
    #region "程序入口"
    /// <summary>
    /// Restores the cached server switches before any reply arrives, then starts ReadConfig.
    /// Platform detection runs first so isEditor is correct for later handlers.
    /// </summary>
    private void Awake() {
        if (Application.platform == RuntimePlatform.Android) {
            isEditor = false;
        }
        // The PlayerPrefs defaults override the field initialisers. isOpenPk, for example, starts
        // true but becomes false unless a saved 1 exists.
        dropActId = PlayerPrefs.GetInt("local_dropActId", 0);
        isShowCar = PlayerPrefs.GetInt("local_isShowCar", 0) == 1;
        isPayConfirm = PlayerPrefs.GetInt("local_isPayConfirm", 0) == 1;
        isOpenCp = PlayerPrefs.GetInt("local_isOpenCp", 0) == 1;
        isOpenPk = PlayerPrefs.GetInt("local_isOpenPk", 0) == 1;
        isOpenVipGift = PlayerPrefs.GetInt("local_isOpenVipGift", 0) == 1;
        version = PlayerPrefs.GetInt("local_version", 0);
        competitionParam = PlayerPrefs.GetInt("local_comptitionData", 0);
        competitionCondistion = PlayerPrefs.GetString("local_competitionCondistion", "");
        conditionStr = PlayerPrefs.GetString("local_conditionStr", "");
        speedUpDiamondPerHour = PlayerPrefs.GetInt("local_speedUpDiamondPerHour", 30);
        // Needs conditionStr restored on the line above; otherwise cpConditions would be built
        // from an empty string.
        parseCPCondition();
        isShowChannelIcon = PlayerPrefs.GetInt("local_isShowChannelIcon", 0) == 1;
        StartCoroutine(ReadConfig());
	
	}
    /// <summary>
    /// Repeats the datatimes step of onGotPackageListData on demand: it restarts the midnight
    /// countdown from the time part and resets the login day. Empty datatimes does nothing.
    /// </summary>
    public void resetTestdata()
    {
        if (datatimes != "")
        {
            string[] str = datatimes.Split(' ');
            if (str.Length > 1 && str[1] != null)
            {
                StartCountDown(str[1]);
            }
            Debug.Log("ongotpackage-------------:" + "ResetLoginDay()");
            JewelManager.instance.ResetLoginDay();
        }
    }
    //解析服务器条件
    private void parseCPCondition() {
        // Turns "1_3,2_5" into two conditions, type 1 with count 3 and type 2 with count 5. Empty
        // items are skipped, so a trailing comma is harmless. An item without '_' or with
        // non-numeric parts throws.
        string[] conStrings = (conditionStr??"").Split(',');
        cpConditions = new List<CPCondition>();
        for (int i = 0; i < conStrings.Length; i++) {
            if (((conStrings[i]??"") + "").Length == 0) {
                continue;
            }
            string[] conStr = (((conStrings[i]??"") + "").Split('_'));
            CPCondition condition = new CPCondition();
            condition.confitionType = (CPConditionType)int.Parse(conStr[0]??"");
            condition.confitionCount = int.Parse(conStr[1]??"");
            cpConditions.Add(condition);
        }
    }
    #endregion
    #region "昵称的操作 获取昵称　更新昵称"
    public void getNickName() {
        if (mJavaClass!=null) {
            // A synchronous Java call. Without mJavaClass the previous nickname is kept.
            ChallengeManger.self.nickName = mJavaClass.CallStatic<string>("getNickNameT");
		}
        Debug.Log("nikcName-----------------:" + ChallengeManger.self.nickName);
    }
    public void updateUserName(string newName) {
        if (mJavaClass !=null) {
			// The Java side answers through afterUpdateUserName.
			mJavaClass.CallStatic("updateNickNameT", newName, "afterUpdateUserName");
		}
    }
    public void afterUpdateUserName(string data) {
        Debug.Log("afterUpdateUserName");
        if (data.Length == 0) {
            return;
        }
        Dictionary<string, object> json = Json.Deserialize(data) as Dictionary<string, object>;
        // Status "0" means the server refused the name: the loading screen closes and an alert
        // asks for another name. Any other status refreshes the challenge manager with the
        // returned nickname.
        if (json["status"].ToString() == "0")
        {
            UIManager.self.shotLoadingUI.hide();
            UIManager.self.showAlertTip("无效用户名，请重新输入！", 3.3f);
        }
        else
        {
            ChallengeManger.self.refreshAfterNickCallback(json["nickname"] + "");
        }
    }
    #endregion
    #region "初始化"
    public void initSDK() {
        initAPI();
    }
    public void openGameCenter(string key) {       
        // Without a connection only the tip is shown. Otherwise the game center opens for the
        // given key with the current player snapshot.
        if (PaymentManagerDemo.instance.paymentSdk.isHaveInternet == false)
        {
            UIManager.self.internetTipUI.Show();
        }else
        {
            mJavaClass.CallStatic("openCenter", key, getParamJson("normal"));
        }
    }
    /// <summary>
    /// Passed-scene count for today, stored as "day_count". For example, a saved "12_5" read on day
    /// 13 is reset to "13_0" and gives 0; read on day 12 it gives 5. The default "-1_0" never
    /// matches a day, so the first read always resets.
    /// </summary>
    private int sceneCount {
        get {
            string lastdate = PlayerPrefs.GetString("passsedSene_reg", "-1_0");
            if (int.Parse(lastdate.Split('_')[0]) != DateTime.Now.Day) {
                PlayerPrefs.SetString("passsedSene_reg", DateTime.Now.Day + "_0");
            }
            return int.Parse(PlayerPrefs.GetString("passsedSene_reg", "-1_0").Split('_')[1]);
        }
        set {
            PlayerPrefs.SetString("passsedSene_reg", DateTime.Now.Day + "_" + value);
        }
    }
    /// <summary>
    /// Keeps the highest scene id reached today. With a count of 5, scene 3 is ignored and scene 7
    /// stores 7.
    /// </summary>
    public void scenePassed(int sceneId) {
        if (sceneCount > sceneId) {
            return;
        }
        sceneCount = sceneId;
    }
    /// <summary>
    /// Builds the JSON snapshot sent when pages open. The statistics part is "id_value" pairs
    /// joined by commas, such as "1_350,2_12,...", covering coins, diamonds, foods, roles, pets,
    /// VIP level and four props. Every field is quoted as a string, and the text is joined by hand
    /// rather than serialised.
    /// </summary>
    private string getParamJson(string linkType = "normal",string actId="") {
        string statisticalStr = "";
        string coinStr = "1_" + PlayerData.Coin;
        string diamondStr = "2_" + PlayerData.Diamond;
        string honeyStr = "3_" + ItemDropMgr.GetFoodHoney();
        string appleStr = "4_" + ItemDropMgr.GetFoodApple();
        string roleCountStr = "5_" + AchievementManager.self.achieveData.totalOwnRoleCount;
        string petCountStr = "6_" + PetEggManager.GetInstance().getPlayerEggCount();
        string vipLevelStr = "7_" + VipManager.instance.getVipLevel();
        string magnetStr = "8_" + PropManager.MagnetNum;
        string helmetStr = "9_" + PropManager.HelmetNum;
        string doubleCoinStr = "10_" + PropManager.PlaytimeDoubleCoinNum;
        string revieStr = "11_" + PropManager.StartFlyerNum;
        string jewelCount = JewelManager.instance.GetJewelStringData();
        // The jewel string is built above but goes into its own jewelCount field, not into these
        // pairs.
        statisticalStr = coinStr + "," + diamondStr + "," + honeyStr + "," + appleStr + "," + roleCountStr + "," + petCountStr + "," + vipLevelStr + "," + magnetStr + "," + helmetStr + "," + doubleCoinStr + "," + revieStr;
        Debug.Log("statisticalStr: " + statisticalStr);
        string paramStr = "{\"distance\":\"" + RankManager.self.highDistance + "\",\"ownEggCount\":\"" +
            PetEggManager.GetInstance().getPlayerEggCount() + "\",\"dayCharge\":\"" + PaymentManagerDemo.instance.paymentSdk.DayCharge + "\",\"score\":\"" + RankManager.self.getRankScore(0)+ "\",\"dropCount\":\"" +
            ItemDropMgr.GetActivity(dropActId) +"\",\"statisticalStr\":\"" + statisticalStr + "\",\"totalPrice\":\"" +
            PaymentManagerDemo.instance.paymentSdk.TotalPrice +"\",\"linkType\":\"" + linkType + "\",\"roleCount\":\"" + AchievementManager.self.achieveData.totalOwnRoleCount + "\",\"id\":\"" + actId + "\",\"jewelCount\":\"" + jewelCount + "\",\"sceneCount\":\"" + sceneCount + "\"}";
        return paramStr;
    }

    #endregion
    #region "open和刷新排行榜"
    /// <summary>
    /// Java callback with a local image path. The load runs as a coroutine.
    /// </summary>
    public void activityIconPath(string imgPath) {
        Debug.Log("------------execute-------------activityIconPath()");
        StartCoroutine(LoadImg(imgPath));
    }
    /// <summary>
    /// Reads the whole file in 50 KB slices into memory and decodes it into mTexLogoRes. A missing
    /// file does nothing.
    /// </summary>
    private IEnumerator LoadImg(string imgPath) {
        Debug.Log("------------execute ---activityIconPath-------------");
        if (File.Exists(imgPath)) {
            FileStream fileStream = null;
            MemoryStream memoryStream = null;
            mTexLogoRes = new Texture2D(4, 4);
            try
            {
                fileStream = File.Open(imgPath, FileMode.Open);
                memoryStream = new MemoryStream();
                int readSize = -1;
                int sliceSize = 1024 * 50;
                byte[] buffer = new byte[sliceSize];
                while ((readSize = fileStream.Read(buffer, 0, sliceSize)) > 0)
                {
                    memoryStream.Write(buffer, 0, readSize);
                }
                memoryStream.Flush();
                mTexLogoRes.LoadImage(memoryStream.GetBuffer());
            }
            catch
            {
                mTexLogoRes = null;
                File.Delete(imgPath);
            }
            finally
            {
                if (memoryStream != null)
                {
                    memoryStream.Close();
                }
                if (fileStream != null)
                {
                    fileStream.Close();
                }
            }
            if (mTexLogoRes != null && texActLogo != null) {
                Debug.Log("success-----------------");
                texActLogo.mainTexture = mTexLogoRes;
            }
        }
        // Everything above runs in the first step; this yield only makes the method a coroutine.
        yield return 1;
    }
    public void openKefu() {
        mJavaClass.CallStatic("showKefu");
    }
    public void getUid() {
        // Synchronous call. onGotUid is the asynchronous path for the same value.
        uid = mJavaClass.CallStatic<string>("getUid");
    }
    public void onGotUid(string data) {
        // An empty reply keeps the current uid, which may still be the placeholder text.
        if (data.Length == 0) {
            return;
        }
        Debug.Log("onGotUid:" + data);
        uid = data;
    }
    /// <summary>
    /// Fills logsFlag from the reply's data list, one int per entry. An empty list or a status
    /// other than 1 leaves the previous array.
    /// </summary>
    public void onGotInitLog(string data) {
        if (data.Length == 0) {
            return;
        }
        string initStr = initStr_editor;
        if (isEditor == false) {
            initStr = data;
        }
        Debug.Log("onGotInitLog:" + initStr);
        Dictionary<string, object> json = Json.Deserialize(data) as Dictionary<string, object>;
        if (json["status"] + "" == "1") {
            List<object> datas = json["data"] as List<object>;
            if (datas.Count > 0) {
                logsFlag = new int[datas.Count];
                for (int i = 0; i < datas.Count; i++) {
                    logsFlag[i] = int.Parse(datas[i] + "");
                }
            }
        }
    }

    #endregion
    #region "初始化统计日志列表"
    public void initLogFlag() {
        Debug.Log("initLogFlag.");
        // The reply comes back to onGotInitLog.
        mJavaClass.CallStatic("getLogInitT", "onGotInitLog");
    }
    #endregion
    #region "配置和第三方api交互"
    /// <summary>
    /// Runs the steps in order: the log sender starts, the Java class handle is created, and the
    /// current Unity activity is passed to initAPIT with appId. The using blocks release the Java
    /// references once the call returns.
    /// </summary>
    private void initAPI() {
        Debug.Log("initGameAPI");
        SendLogManager.instance.initSendLogManager();
        mJavaClass = new AndroidJavaClass("com.aldenia.gamecenter.sdk.offline.api.SdkAPI");
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
			using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
				Debug.Log("curActivity" + activity);
				Debug.Log("initAPIT");
				mJavaClass.CallStatic("initAPIT", activity, appId, "");
            }
		}
    }
    #endregion
    #region "新手活动相关"
 
    public void showNewYearPage(int amount, int signInSwitch, int version, string date, bool isShow)
    {
        Debug.Log("showNewYearPage");
        // Does nothing before initSDK. All five values go straight to the Java page.
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("showNewYearPage", amount, signInSwitch, version, date, isShow);
            Debug.Log("showNewYearPage----------committed");
        }
    }

    public void showRedEnvelopeGuide()
    {
        // Runs only while the main UI is active in the hierarchy.
        if (MainUI.self != null && MainUI.self.gameObject.activeInHierarchy)
        {
            MainUI.self.ShowRedEnvelopeGuide();
        }

    }

    #endregion
    #region "邮箱相关"
    public void showMailDialog()
    {
        Debug.Log("showMailDialog");
        if (mJavaClass != null)
        {
            // Player data is pushed first so the mail page sees current values.
            SetPlayerBaseData();
            mJavaClass.CallStatic("getMailPage");
            Debug.Log("GetMainPage----------committed");
        }
    }

    public void GetNeverReadMailNum()
    {
        // The Windows editor always shows 0 unread. Elsewhere the count comes from a synchronous
        // Java call.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            if (RoleUI.self != null)
                RoleUI.self.RefreshLabel(0);
        }
        else
        {
            Debug.Log("getNeverReadMailNum");
            int num = 0;
            num = mJavaClass.CallStatic<int>("getNeverReadMailNum");

            Debug.Log("num: " + num);
            if (RoleUI.self != null)
                RoleUI.self.RefreshLabel(num);
        }
       
    }
    #endregion

    #region "代金券"
    public void showMyDaiJinJuan(string data) {
        // Like the other page openers, it uploads item counts after opening so the page can read
        // them.
        if (PaymentManagerDemo.instance.paymentSdk.isHaveInternet == false)
        {
            UIManager.self.internetTipUI.Show();
        }else
        {
            mJavaClass.CallStatic("showMyDaiJinJuan", data);
            myGoods();
        }
    }
    #endregion
    #region "统计物品的使用和传送"
    /// <summary>
    /// Called when a run starts: clears the item tally, stamps the start time and adds one to the
    /// saved play count.
    /// </summary>
    public void resetPlayInfo() {
        costItems.Clear();
        startTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
        totalPlayGameCount += 1;
    }
    /// <summary>
    /// Total runs ever started, kept in PlayerPrefs.
    /// </summary>
    private int totalPlayGameCount {
        get { return PlayerPrefs.GetInt("totalPlayGameCount_reg", 0); }
        set { PlayerPrefs.SetInt("totalPlayGameCount_reg", value); }
    }
    /// <summary>
    /// Counts one use of an item. Using ids 3, 3 and 5 gives entries (3, 2) and (5, 1).
    /// </summary>
    public void useItem(int itemId) {
        bool isFinded = false;
        foreach (GameItem item in costItems) {
            if (item.itemID == itemId) {
                item.itemCount++;
                isFinded = true;
            }
        }
        if (isFinded == false) {
            costItems.Add(new GameItem(itemId, 1));
        }

    }
    #endregion
    #region "一些把数据从本地传到服务器的方法"

    /// <summary>
    /// Sends current holdings keyed by type id: "1" for coins and "2" to "4" for the 5, 15 and 30
    /// tickets, then one key per activity id. An activity id of 1 to 4 would repeat a key, and Add
    /// would throw.
    /// </summary>
    public void myGoods() {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic.Add("1", PlayerData.Coin + "");//金币          
        dic.Add("2", ItemDropMgr.GetTicket(5) + "");//5竞标卡        
        dic.Add("3", ItemDropMgr.GetTicket(15) + "");//15竞标卡       
        dic.Add("4", ItemDropMgr.GetTicket(30) + "");//30竞标卡      
        for (int i = 0; i < ItemDropMgr.actList.Length; i++) {
            dic.Add(ItemDropMgr.actList[i] + "", ItemDropMgr.GetActivity(ItemDropMgr.actList[i]) + "");
        }
        string jsonStr = Json.Serialize(dic);
        mJavaClass.CallStatic("myGoodsT", jsonStr,"");
    }

    //减少物品数量
    public void reduceUserItems(string data) {
        Debug.Log("reduece" + data);
        //data格式举例：3_22,14_300,
        string[] itemList = data.Split(',');
        Debug.Log("reduceListlenth" + itemList.Length);
        for (int p = 0; p < itemList.Length; p++) {
            string[] types = ((itemList[p]) + "").Split('_');
            string itemTypeId = types[0];
            switch (itemTypeId) {
                case "1":
                    PlayerData.Coin -= int.Parse(types[1] ?? "");
                    break;
                case "2":
                    ItemDropMgr.SetTicket(5, ItemDropMgr.GetTicket(5) - int.Parse(types[1] ?? ""));
                    break;
                case "3":
                    ItemDropMgr.SetTicket(15, ItemDropMgr.GetTicket(15) - int.Parse(types[1] ?? ""));
                    break;
                case "4":
                    ItemDropMgr.SetTicket(30, ItemDropMgr.GetTicket(30) - int.Parse(types[1] ?? ""));
                    break;
                case "14":
                    PlayerData.self.AddRedEnvelope(-int.Parse(types[1]));
                    break;
            }
            // A type id that equals an activity id is also taken from that activity's count, even
            // when a case above already handled it.
            for (int i = 0; i < ItemDropMgr.actList.Length; i++) {
                if (ItemDropMgr.actList[i] + "" == types[0]) ItemDropMgr.SetActivity(ItemDropMgr.actList[i], ItemDropMgr.GetActivity(ItemDropMgr.actList[i]) - int.Parse(types[1] ?? ""));
            }
        }
        // Holdings are sent again so the server sees the reduced counts.
        myGoods();
    }
    public void openRewardCenter(string str) {
        Debug.Log("showWebPage before");
        mJavaClass.CallStatic("showWebPage", str);
        Debug.Log("showWebPage after");
    }
    #endregion

    public void openOldRank(string data = "",string linkType = "normal",string actId ="") {
        // When actId is empty the page id "reward" is used. Player data is pushed before the page
        // opens and holdings after.
        if (data == "") { data = getTicketStr(); }
        Debug.Log("linkType:" + linkType);
        if (PaymentManagerDemo.instance.paymentSdk.isHaveInternet == false)
        {
            UIManager.self.internetTipUI.Show();
        }else
        {
            Debug.Log(mJavaClass);
            string ststId = "";
            if (actId == "") ststId = "reward";
            else ststId = actId;
            SetPlayerBaseData();
            if (mJavaClass != null) mJavaClass.CallStatic("showWebPage", ststId);
            myGoods();
        }       
    }

    /// <summary>
    /// Opens the old rank page with the ticket counts and a "pkscore" snapshot. Without a
    /// connection only the tip is shown.
    /// </summary>
    public void OpenScoreRank () {
        string t = "";
        string linkType = "pkscore";
        string actId = "";
        if (t == "") { t = getTicketStr(); }
        Debug.Log("linkType:" + linkType);
        if (PaymentManagerDemo.instance.paymentSdk.isHaveInternet == false)
        {
            UIManager.self.internetTipUI.Show();
        }else
        {
            Debug.Log(mJavaClass);
            mJavaClass.CallStatic("oldRank", t, getParamJson(linkType,actId));
            myGoods();
        }   
    }

    /// <summary>
    /// Unlike openOldRank, it has no connection check. Player data and holdings are still sent
    /// around the page call.
    /// </summary>
    public void OpenWebPage(string id) {
        SetPlayerBaseData();
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("showWebPage", id);
        }
        myGoods();
    }

    /// <summary>
    /// Ticket counts as "5_n,15_n,30_n", for example "5_2,15_0,30_1".
    /// </summary>
    private string getTicketStr() {
        string t = "";
        int t1 = ItemDropMgr.GetTicket(5);
        int t2 = ItemDropMgr.GetTicket(15);
        int t3 = ItemDropMgr.GetTicket(30);
        t = "5_" + t1 + ",15_" + t2 + ",30_" + t3;
        return t;
    }
    #region "广告相关"
    /// <summary>
    /// The Java call returns false when there is no activity, and then an alert is shown.
    /// </summary>
    public void OpenshowActivityPageT() {
        if (mJavaClass != null)
        {
            SetPlayerBaseData();
            bool content = mJavaClass.CallStatic<bool>("getActivityPage");
            Debug.Log("getActivityPage---------committed");
            if (!content)
                UIManager.self.showAlertTip("活动未开启",3.3f);
            Debug.Log("---------------------is successful--------" + content);
        }
       
    }
    #endregion
    //充值好玩逻辑
    public void onGotRechargeInfo(string data) {
        if (data.Length == 0) {
            return;
        }
        string tempData = data;
        Debug.Log("onGotRechargeInfo:" + tempData);
        UIManager.self.activityDesUI.refresh(tempData);
    }
    /// <summary>
    /// Offline it returns with no tip. The reply reaches onGotRechargeInfo.
    /// </summary>
    public void getRechangeInfo(string phone, int imgId, int imgCount) {
        if (PaymentManagerDemo.instance.paymentSdk.isHaveInternet == false)
        {
            return;
        }
        mJavaClass.CallStatic("rechargeGoodsT","","", "onGotRechargeInfo");
    }

    public void closeCurrentDialog() {
        mJavaClass.CallStatic("closeCurrentDialog");
    }
    //传送电话号码和获取服务器的回执
    public void getRankReward(string phone) {
        if (PaymentManagerDemo.instance.paymentSdk.isHaveInternet == false)
        {
            UIManager.self.internetTipUI.Show();
            return;
        }
        string tempData = "";
        tempData = mJavaClass.CallStatic<string>("putMyReward", phone);
        if (Application.platform != RuntimePlatform.Android) {
            tempData = getRankRewardStr_editor;
        }
        Debug.Log("getRankReward:" + tempData);
    }
    
    #region "消息中心"
    /// <summary>
    /// The Windows editor and offline play both report 0 messages. Otherwise the count arrives in
    /// onGetUserMsgList.
    /// </summary>
    public void GetUserMsgList() {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            ChallengeManger.self.RefreshUserMsgList(0);
        }
        else
        {
            Debug.Log("GetUserMsgList");
            if (PaymentManagerDemo.instance.paymentSdk.isHaveInternet == false)
            {
                ChallengeManger.self.RefreshUserMsgList(0);
                return;
            }
            else
                mJavaClass.CallStatic("getUserMsgListT", "onGetUserMsgList");
        }
    }
    //获取消息
    public void onGetUserMsgList(string num) {
        Debug.Log("onGetUserMsgList: num = "+num);
        ChallengeManger.self.RefreshUserMsgList(int.Parse(num ?? ""));
    }

    /// <summary>
    /// Same handling as onGetUserMsgList for a second callback name.
    /// </summary>
    public void msgCount(string ret) {
        Debug.Log("msgCout:" + ret);
        ChallengeManger.self.RefreshUserMsgList(int.Parse(ret ?? ""));
    }
    public void ShowUserMsg() {
        if (PaymentManagerDemo.instance.paymentSdk.isHaveInternet == false)
        {
            UIManager.self.internetTipUI.Show();
        }
        else
        {
            Debug.Log("ShowUserMsg");
            mJavaClass.CallStatic("showUserMsgT");
        }
    }
    #endregion
    #region "推送道具选择界面"
    /// <summary>
    /// Context-menu entry that runs discount with the built-in sample.
    /// </summary>
    [ContextMenu("测试推送discount")]
    public void testDiscount() {
        discount(discountData);
    }
    /// <summary>
    /// Handles a discount push: stores its item text in discountStr, then starts the payment named
    /// by chargeId. An empty push is ignored.
    /// </summary>
    public void discount(string data) {
        Debug.Log("discount:" + data);
        if (data.Length == 0) {
            return;
        }
        Dictionary<string, object> json = Json.Deserialize(data) as Dictionary<string, object>;
        Debug.Log("PaymentManagerDemo.instance" + PaymentManagerDemo.instance);
        Debug.Log(int.Parse(json["chargeId"] + "") + "" + json["data"]);
        //推送道具
        discountStr = json["data"] + "";
        PaymentManagerDemo.instance.paymentSdk.startPayment(int.Parse(json["chargeId"] + ""), PaymentManagerDemo.instance.onPaymentResult);
        Debug.Log("index:" + int.Parse(json["chargeId"] + "") + "    discountStr:" + discountStr);
    }
    #endregion
    #region "统计设置"
    public void setSecondAnniversaryUIPos() {
        // Makes later charge logs report the second anniversary screen.
        PaymentManagerDemo.instance.chargeUI = UITag.SecondAnniversaryUITag;
    }
    #endregion
    //争霸赛
    public void getChallengeRank(string type) {
        Debug.Log("ChallengeManager.isGroup:" + type);
        if (Application.platform == RuntimePlatform.WindowsEditor) {
			ChallengeManger.self.overTime = 300;
			bool isSelfFirst = false;
            int tempId = 0;

			string groupId = "";
			groupId = 2 + "";
			ChallengeManger.self.mChallengeUserInfo = new ChallengeUserInfo();
			ChallengeManger.self.mChallengeUserInfo.mySelf = true;
			ChallengeManger.self.mChallengeUserInfo.nickName = UnityEngine.WWW.UnEscapeURL(PlayerPrefs.GetString("nickname", ""));
			ChallengeManger.self.mChallengeUserInfo.score = 1500 + "";
			ChallengeManger.self.mChallengeUserInfo.rank = 3;
			if (ChallengeManger.self.mChallengeUserInfo.rank == 1)
				isSelfFirst = true;
            ChallengeManger.self.rankChallengeUsersInfo = null;
            ChallengeManger.self.rankChallengeUsersInfo = new ChallengeUserInfo[4];
			ChallengeUserInfo challengeUserInfo;
			for (int i = 0; i < 4; i++) {
				challengeUserInfo = new ChallengeUserInfo();
				challengeUserInfo.userId = (35807813 + i * 2) + "";
				if (i == 2) {
                    challengeUserInfo.nickName = UnityEngine.WWW.UnEscapeURL(PlayerPrefs.GetString("NickName", ""));
				} else
					challengeUserInfo.nickName = "nickname" + i;
				challengeUserInfo.score = (2500 - 500 * i) + "";
				challengeUserInfo.rank = i + 1;
				if (ChallengeManger.self.mChallengeUserInfo != null) {
					if (ChallengeManger.self.mChallengeUserInfo.rank == challengeUserInfo.rank)
						challengeUserInfo.mySelf = true;
				}
				ChallengeManger.self.rankChallengeUsersInfo[i] = challengeUserInfo;
				if (int.Parse(challengeUserInfo.userId) < 0)
					tempId = int.Parse(challengeUserInfo.userId);
			}
			ChallengeManger.self.RefreshChallengeRank();
		} else {
            if (PaymentManagerDemo.instance.paymentSdk.isHaveInternet == false)
            {
                return;
            }
            if (Application.platform == RuntimePlatform.Android)
            {
                Debug.Log("getChallengeRank");
                mJavaClass.CallStatic("getScoreListT", type, "onGetChallengeRankData");
            }
        }
    }
    /// <summary>
    /// Applies a challenge rank reply to ChallengeManger, then refreshes the rank view.
    /// </summary>
    public void onGetChallengeRankData(string data) {
        Debug.Log("onGetChallengeRankData: ");
        if (data.Length == 0) {
            return;
        }
        Dictionary<string, object> json = Json.Deserialize(data) as Dictionary<string, object>;
        if (json["status"] + "" == "1")
        {
            json = json["data"] as Dictionary<string, object>;
            ChallengeManger.self.overTime = int.Parse(json["time"]+"");
            Dictionary<string, object> myRankJson = json["myrank"] as Dictionary<string, object>;
            List<object> allRankJson = json["rank"] as List<object>;
            Debug.Log("allRankJson.Count:");
            bool isSelfFirst = false;
			int tempId = 0;
			string groupId = "";
			groupId = json["gid"]+"";
            Debug.Log("mRankJson");
            if (myRankJson != null && myRankJson.Count > 0 && json["myrank"]+"" != "False" && json["myrank"]+"" != "false")
            {              
                // If the best local score for the entered mode beats the server's, that score is
                // submitted again under the mode's group id, before the server's value is stored
                // below.
                if (ChallengeManger.self.enterSignType == SignType.Full_Diamond)
                {
                    if (ChallengeManger.self.FullDiamondHighScore > int.Parse(myRankJson["score"] + ""))
                    {
                        ChallengeManger.groupId = ChallengeManger.self.FullDiamondGroupId;
                        PlatformSDKManager.instance.aldeniaSdk.submitChallengeScore(ChallengeManger.self.FullDiamondHighScore);
                    }
                }
                else if (ChallengeManger.self.enterSignType == SignType.Full_Coin)
                {
                    if (ChallengeManger.self.FullCoinHighScore > int.Parse(myRankJson["score"] + ""))
                    {
                        ChallengeManger.groupId = ChallengeManger.self.FullCoinGroupId;
                        PlatformSDKManager.instance.aldeniaSdk.submitChallengeScore(ChallengeManger.self.FullCoinHighScore);
                    }
                }
                ChallengeManger.self.mChallengeUserInfo = new ChallengeUserInfo();
                ChallengeManger.self.mChallengeUserInfo.mySelf = true;
                ChallengeManger.self.mChallengeUserInfo.nickName = UnityEngine.WWW.UnEscapeURL(PlayerPrefs.GetString("NickName", ""));
                ChallengeManger.self.mChallengeUserInfo.score = myRankJson["score"] + "";
                ChallengeManger.self.mChallengeUserInfo.rank = int.Parse(myRankJson["rank"] + "");
                if (ChallengeManger.self.mChallengeUserInfo.rank == 1)
                    isSelfFirst = true;
            }

            Debug.Log("allRankJson");
            if (allRankJson != null && allRankJson.Count > 0) {
                Debug.Log("allRankJson:");
                ChallengeManger.self.rankChallengeUsersInfo = null;
                ChallengeManger.self.rankChallengeUsersInfo = new ChallengeUserInfo[allRankJson.Count];
				ChallengeUserInfo challengeUserInfo;
                try {
                    int i = 0;
					foreach (Dictionary<string, object> rankJson in allRankJson) {
						challengeUserInfo = new ChallengeUserInfo();
						challengeUserInfo.userId = rankJson["uid"] + "";
						challengeUserInfo.nickName = rankJson["nickname"] + "";
						challengeUserInfo.score = rankJson["score"] + "";
						challengeUserInfo.rank = int.Parse(rankJson["rank"] + "");
						if (ChallengeManger.self.mChallengeUserInfo != null) {
							if (ChallengeManger.self.mChallengeUserInfo.rank == challengeUserInfo.rank)
								challengeUserInfo.mySelf = true;
						}
						ChallengeManger.self.rankChallengeUsersInfo[i] = challengeUserInfo;
						// AI rows carry negative uids. tempId keeps the last such uid, and a
						// non-numeric uid throws into the catch.
						if (int.Parse(challengeUserInfo.userId) < 0)
							tempId = int.Parse(challengeUserInfo.userId);
                        i++;
                    }
                } catch {
                    Debug.Log("allRankJson error.");
                }
                // When the player is first and an AI row exists, the AI gets a score of own score
                // × a random 1.1 to 1.5, floored. For example, 1000 × 1.3 gives 1300.
                if (ChallengeManger.self.mChallengeUserInfo != null && isSelfFirst == true) {
                    if (tempId < 0) {
                        //AI数据
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        dic.Add("gid", groupId);
                        dic.Add("uid", tempId + "");
                        dic.Add("score", Mathf.FloorToInt(int.Parse(ChallengeManger.self.mChallengeUserInfo.score) * UnityEngine.Random.Range(1.1f, 1.5f)) + "");
                        submitAIScore(Json.Serialize(dic));
                        Debug.Log("Test---------------------------");
                    }
                }
            }
            ChallengeManger.self.RefreshChallengeRank();
        }
    }
    /// <summary>
    /// The Windows editor stores fixed sample counts. Elsewhere the Java reply goes to
    /// onGotSignData, and offline nothing happens.
    /// </summary>
    public void getSignData() {
        if (Application.platform == RuntimePlatform.WindowsEditor) {
			SignInfo _signInfo = new SignInfo();
			_signInfo.matchId = 123456+"";
			_signInfo.fullCoinJoinNum = 324567;
			_signInfo.fullDiamondJoinNum = 456778;
			_signInfo.pk1JoinNum = 10000;
			_signInfo.pk2JoinNum = 10000;
			_signInfo.pk3JoinNum = 10000;
			_signInfo.pk4JoinNum = 10000;
			_signInfo.cpcount = 10000;
            ChallengeManger.self.serverSignInfo = _signInfo;
			ChallengeManger.self.RefreshSignData();

		} else {
            if (PaymentManagerDemo.instance.paymentSdk.isHaveInternet == false)
            {
                return;
            }
            if (Application.platform == RuntimePlatform.Android)
            {
                Debug.Log("getSignData");
                mJavaClass.CallStatic("getPkUserCountT", "onGotSignData");
            }
        }
    }
    /// <summary>
    /// Every key read below must be present and numeric. A missing key throws before serverSignInfo
    /// is replaced.
    /// </summary>
    public void onGotSignData(string data) {
        Debug.Log("onGotSignData: " + data);
        if (data.Length == 0) {
            return;
        }
        Dictionary<string, object> json = Json.Deserialize(data) as Dictionary<string, object>;
        if (json["status"] + "" == "1")
        {
            Dictionary<string, object> jsonData = json["data"] as Dictionary<string, object>;
			SignInfo _signInfo = new SignInfo();
			_signInfo.matchId = jsonData["machId"]+"";
            _signInfo.fullCoinJoinNum = int.Parse(jsonData["1"] + "");
            _signInfo.fullDiamondJoinNum = int.Parse(jsonData["2"] + "");
			_signInfo.pk1JoinNum = int.Parse(jsonData["11"]+"");
			_signInfo.pk2JoinNum = int.Parse(jsonData["12"]+"");
			_signInfo.pk3JoinNum = int.Parse(jsonData["13"]+"");
			_signInfo.pk4JoinNum = int.Parse(jsonData["14"]+"");
			_signInfo.cpcount = int.Parse(jsonData["cpcount"] + "");
            ChallengeManger.self.serverSignInfo = _signInfo;
            ChallengeManger.self.RefreshSignData();          
        }
    }
    //报名(组队pk)
    public void PKBaoming(string type) {
        if (Application.platform == RuntimePlatform.WindowsEditor) {
			pkBaomingData = "{'rank':[{'uid':'35807813','nickname':'TesterA','rank':1,'score':'10241'},{'uid':'61138706','nickname':'TesterB','rank':2,'score':'7775'},{'uid':'61139106','nickname':'TesterC','rank':3,'score':'7041'},{'uid':'61137838','nickname':'TesterD','rank':4,'score':'5285'},{'uid':'61140972','nickname':'TesterE','rank':5,'score':'2137'},{'uid':'61140308','nickname':'TesterF','rank':6,'score':'1237'},{'uid':'61103124','nickname':'TesterG','rank':7,'score':'824'},{'uid':'61138840','nickname':'TesterH','rank':8,'score':'477'},{'uid':'2378764','nickname':'TesterI','rank':9,'score':'300'}],'myrank':{'rank':9,'score':300},'gid':270,'time':24080,'status':1,'type':\"" + type + "\",'baomin':{'groupId':270,'machId':123456}}";
			ChallengeManger.self.overTime = 24080;
			ChallengeManger.self.serverSignType = (SignType)int.Parse(type);
			bool isSelfFirst = false;
            int tempId = 0;

			string groupId = "";
			groupId = 270 + "";
			ChallengeManger.self.mChallengeUserInfo = new ChallengeUserInfo();
			ChallengeManger.self.mChallengeUserInfo.mySelf = true;
			ChallengeManger.self.mChallengeUserInfo.nickName = UnityEngine.WWW.UnEscapeURL(PlayerPrefs.GetString("NickName", ""));
			ChallengeManger.self.mChallengeUserInfo.score = 1000 + "";
			ChallengeManger.self.mChallengeUserInfo.rank = 3;
			if (ChallengeManger.self.mChallengeUserInfo.rank == 1)
				isSelfFirst = true;
			ChallengeManger.self.severGroupId = 270;
            ChallengeManger.self.rankChallengeUsersInfo = null;
            ChallengeManger.self.rankChallengeUsersInfo = new ChallengeUserInfo[4];
			ChallengeUserInfo challengeUserInfo;
			for (int i = 0; i < 4; i++) {
				challengeUserInfo = new ChallengeUserInfo();
				challengeUserInfo.userId = (35807813 + i * 2) + "";
				if (i == 2) {
					challengeUserInfo.nickName = UnityEngine.WWW.UnEscapeURL(PlayerPrefs.GetString("NickName", ""));
				} else
					challengeUserInfo.nickName = "nickname" + i;
				challengeUserInfo.score = (2500 - 500 * i) + "";
				challengeUserInfo.rank = i + 1;
				if (ChallengeManger.self.mChallengeUserInfo != null) {
					if (ChallengeManger.self.mChallengeUserInfo.rank == challengeUserInfo.rank)
						challengeUserInfo.mySelf = true;
				}
				ChallengeManger.self.rankChallengeUsersInfo[i] = challengeUserInfo;
				if (int.Parse(challengeUserInfo.userId) < 0)
					tempId = int.Parse(challengeUserInfo.userId);
			}
			ChallengeNewUI.self.refreshAfterGetBaominData();
            ChallengeNewUI.self.isClickable = true;
		} else {
            if (PaymentManagerDemo.instance.paymentSdk.isHaveInternet == false)
            {
                ChallengeNewUI.self.isClickable = true;
                return;
            }
            if (Application.platform == RuntimePlatform.Android)
            {
                Debug.Log("PKBaoming");
                mJavaClass.CallStatic("pkBaominT", type, "onGetPKBaomingData");
            }
        }
    }
    public void onGetPKBaomingData(string data) {
        // A reply that arrives 10 seconds or more after restrictTime is dropped and the button is
        // re-enabled.
        if (Time.time - ChallengeNewUI.self.restrictTime >= 10f) {
            ChallengeNewUI.self.isClickable = true;
            return;
        }
        Debug.Log("onGetPKBaomingData: " + data);
        if (data.Length == 0) {
            ChallengeNewUI.self.isClickable = true;
            return;
        }
        Dictionary<string, object> json = Json.Deserialize(data) as Dictionary<string, object>;
        if (json["status"] + "" == "1")
        {
            ChallengeManger.self.overTime = int.Parse(json["time"]+"");
            ChallengeManger.self.serverSignType = (SignType)int.Parse(json["type"]+"");
            Dictionary<string, object> myRankJson = json["myrank"] as Dictionary<string, object>;
            List<object> allRankJson = json["rank"] as List<object>;
            Dictionary<string, object> msgJosn = json["baomin"] as Dictionary<string, object>;
            Debug.Log(json["myrank"].ToString()+"allRankJson.Count:" + allRankJson);
            bool isSelfFirst = false;
            int tempId = 0;
            string groupId = "";
            groupId = json["gid"]+"";
            if (myRankJson != null && myRankJson.Count > 0 && json["myrank"]+"" != "False" && json["myrank"]+"" !="false")
            {
                ChallengeManger.self.mChallengeUserInfo = new ChallengeUserInfo();
                ChallengeManger.self.mChallengeUserInfo.mySelf = true;
                ChallengeManger.self.mChallengeUserInfo.nickName = UnityEngine.WWW.UnEscapeURL(PlayerPrefs.GetString("NickName", ""));
                ChallengeManger.self.mChallengeUserInfo.score = myRankJson["score"] + "";
                ChallengeManger.self.mChallengeUserInfo.rank = int.Parse(myRankJson["rank"] + "");
                 if (ChallengeManger.self.mChallengeUserInfo.rank == 1)
                     isSelfFirst = true;
            }
            // baomin may be false when no group was assigned. The group id is then kept.
            if (json["baomin"].ToString()!="False"&&json["baomin"].ToString()!= "false"){               
                ChallengeManger.self.severGroupId = int.Parse(msgJosn["groupId"] + "");
            }
            if (allRankJson != null && allRankJson.Count > 0)
            {
                Debug.Log("allRankJson:" + allRankJson);
                ChallengeManger.self.rankChallengeUsersInfo = null;
                ChallengeManger.self.rankChallengeUsersInfo = new ChallengeUserInfo[allRankJson.Count];
                ChallengeUserInfo challengeUserInfo;
                try {
                    int i = 0;
					foreach (Dictionary<string, object> rankJson in allRankJson) {
                        if (rankJson == null)
                            return;
						challengeUserInfo = new ChallengeUserInfo();
						challengeUserInfo.userId = rankJson["uid"] + "";
						challengeUserInfo.nickName = rankJson["nickname"] + "";
						challengeUserInfo.score = rankJson["score"] + "";
						challengeUserInfo.rank = int.Parse(rankJson["rank"] + "");
                        if (ChallengeManger.self.mChallengeUserInfo != null){
							if (ChallengeManger.self.mChallengeUserInfo.rank == challengeUserInfo.rank)
								challengeUserInfo.mySelf = true;
						}
						ChallengeManger.self.rankChallengeUsersInfo[i] = challengeUserInfo;
						Debug.Log("challengeUserInfo.userId:" + challengeUserInfo.userId + ", challengeUserInfo.nickName:" + challengeUserInfo.nickName + ", " + challengeUserInfo.score);
						if (int.Parse(challengeUserInfo.userId) < 0)
							tempId = int.Parse(challengeUserInfo.userId);
                        i++;
                    }
                } catch {
                    Debug.Log("allRankJson error.");
                }
                // Same AI score rule as onGetChallengeRankData: own score × a random 1.1 to 1.5
                // when the player is first and an AI row exists.
                if (ChallengeManger.self.mChallengeUserInfo != null && isSelfFirst == true){
				    if (tempId < 0){
                        //AI数据
                        Dictionary<string, string> dic = new Dictionary<string, string>();
                        dic.Add("gid", groupId);
                        dic.Add("uid", tempId + "");
                        dic.Add("score", Mathf.FloorToInt(int.Parse(ChallengeManger.self.mChallengeUserInfo.score) * UnityEngine.Random.Range(1.1f, 1.5f)) + "");
						submitAIScore(Json.Serialize(dic));						
					}
				}
			}
			ChallengeManger.self.refreshAfterGetBaominData();
            ChallengeNewUI.self.isClickable = true;
        } else {
            ChallengeNewUI.self.isClickable = true;
        }
    }
    
    //16复仇
    public void revengePKUser(string data) {
        Debug.Log("revengePKUser"+data);
        if (Application.platform == RuntimePlatform.WindowsEditor) {
            if (ChallengeManger.self.revengeFee > PlayerData.Diamond) {
				PaymentManagerDemo.instance.paymentSdk.startPayment(17, PaymentManagerDemo.instance.onPaymentResult);            
			} else {
                ChallengeManger.groupId = -1845;
                ChallengeManger.self.singleEnemyPKInfo.nickName = "TesterJ";
                ChallengeManger.self.singleEnemyPKInfo.score = 2000;
                ChallengeManger.self.singleEnemyPKInfo.imageIndex = 1;
                PaymentManagerDemo.instance.onPayEquips(407,false);
            }
		} else {
			if (data.Length == 0) {
				UIManager.self.showAlertTip("数据有误",3.3f);
                return;
			}
			Dictionary<string, object> json = Json.Deserialize(data) as Dictionary<string, object>;
            // A reply that does not parse to a non-empty object gets the same alert as an empty
            // one.
            if (json == null || json.Count <1){
                UIManager.self.showAlertTip("数据有误",3.3f);
                return;
            }

            try{
                Debug.Log("onGetSinglePKBaomingData" + data);
                ChallengeManger.groupId = int.Parse(json["uuid"]+"");
                ChallengeManger.self.singleEnemyPKInfo.msgId = int.Parse(json["msgId"] + "");
                ChallengeManger.self.singleEnemyPKInfo.nickName = json["nickname"]+"";
                ChallengeManger.self.singleEnemyPKInfo.score = int.Parse(json["score"] + "");
                // For a non-negative uuid this gives 1 to 6. For example, 1845 % 6 = 3, which
                // gives 4.
                ChallengeManger.self.singleEnemyPKInfo.imageIndex = int.Parse(json["uuid"] + "") % 6 + 1;
                Debug.Log("imageIndex"+ ChallengeManger.self.singleEnemyPKInfo.imageIndex);
            }catch(Exception e){
                Debug.Log(e);
                UIManager.self.showAlertTip("数据有误",3.3f);
                return;
            }
			if (ChallengeManger.self.revengeFee > PlayerData.Diamond) {				
				PaymentManagerDemo.instance.paymentSdk.startPayment(17, PaymentManagerDemo.instance.onPaymentResult);				
            }else
                 PaymentManagerDemo.instance.onPayEquips(407,false);
		}
	}

    /// <summary>
    /// Called after the diamond payment for item 407. The cost is logged before the game starts.
    /// </summary>
    public void OnRevengePaySuccess(int diamandNum) {
        Debug.Log("OnRevengePaySuccess");
        // 钻石购买，复仇
        PlatformSDKManager.instance.aldeniaSdk.sendCoinCostLog(407, diamandNum, CostType.Diamond, 0, 407);
        StartRevengeGame();
    }

    /// <summary>
    /// Enters revenge mode, closes the first screen, switches the main UI and plays. The loop steps
    /// curRoleId down until it reaches an unlocked role, so one must exist at or below it.
    /// </summary>
    private void StartRevengeGame() {
        Debug.Log("StartRevengeGame");
        ChallengeManger.self.enterSignType = SignType.Single_revenge;
        if (FirstUI.self != null)
            UIManager.self.ShowPanel(UIManager.self.firstUI, false);
        if (UIManager.self.MainUI != null)
            UIManager.self.MainUI.SendMessage("OnShop", SendMessageOptions.DontRequireReceiver);
        while (!RoleManager.self.IsRoleUnlock(RoleUI.self.curRoleId)) {
            RoleUI.self.curRoleId--;
        }
        MainUI.self.OnPlay();
    }
    //增加已读消息
    public void SaveUserMsg(int msgId) {
        Debug.Log("msgId:" + msgId);
        // Reports a message as read.
        mJavaClass.CallStatic("saveUserMsgT",msgId);
    }
    //单人报名
    public void PKSingleBaomin(string type) {    
        if (Application.platform == RuntimePlatform.WindowsEditor) {
            ChallengeManger.groupId = -1845;
            ChallengeManger.self.singleEnemyPKInfo.nickName = "TesterJ";
			ChallengeManger.self.singleEnemyPKInfo.score = 500;
			ChallengeManger.self.singleEnemyPKInfo.imageIndex = 2;
			ChallengeManger.self.refreshAsfterPKSingleMatched();
        }else
        {
            if (PaymentManagerDemo.instance.paymentSdk.isHaveInternet == false)
            {
                return;
            }
            if (Application.platform == RuntimePlatform.Android)
            {
                Debug.Log("PKSingleBaoming");
                mJavaClass.CallStatic("pkBaominT", type, "onGetSinglePKBaomingData");
            }
        }
    }
    public void onGetSinglePKBaomingData(string data) {
        // As with team sign-up, a reply 10 seconds or more after VsUI's restrictTime is dropped.
        if (Time.time - VsUI.self.restrictTime >= 10f) {
            return;
        }
        if (data.Length == 0) {
            return;
        }
        Dictionary<string, object> json = Json.Deserialize(data) as Dictionary<string, object>;
        Debug.Log("onGetSinglePKBaomingData" + data);
        if (json["status"].ToString() == "1")
        {
            json = json["baomin"] as Dictionary<string, object>;
            ChallengeManger.groupId = int.Parse(json["uuid"]+"");
            ChallengeManger.self.singleEnemyPKInfo.nickName = json["nickname"]+"";
            ChallengeManger.self.singleEnemyPKInfo.score = int.Parse(json["score"] + "");
            // Same 1-to-6 image rule as revengePKUser.
            ChallengeManger.self.singleEnemyPKInfo.imageIndex = int.Parse(json["uuid"]+"") % 6 + 1;
            Debug.Log("imageIndex" + ChallengeManger.self.singleEnemyPKInfo.imageIndex);
            ChallengeManger.self.refreshAsfterPKSingleMatched();
        }
    }
    //刷新排行榜
    public void getGameRank(int type) {
        // The Windows editor parses the sample reply. Offline it returns quietly, and otherwise
        // the reply reaches onGotRankInfo.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            onGotRankInfo(getRankStr_editor);
        }
        else
        {
            if (PaymentManagerDemo.instance.paymentSdk.isHaveInternet == false)
            {
                return;
            }
            mJavaClass.CallStatic("getAddRankT", type + "", "onGotRankInfo");
        }
    }
    /// <summary>
    /// Fills overTime, curUserCount, mUserInfo, rankUsersInfo and reward from a rank reply, then
    /// tells the rank panel to refresh. Only status 1 is applied.
    /// </summary>
    public void onGotRankInfo(string data) {
        if (data.Length == 0)
            return;
        GC.Collect();
        json = Json.Deserialize(data) as Dictionary<string, object>;
        Debug.Log("onGotRankInfo:" + data);
        if (json["status"].ToString() == "1")
        {
            Debug.Log("json[data]:" + json["data"].ToString());
            json = json["data"] as Dictionary<string, object>;
            Debug.Log("json:" + json);
            overTime = int.Parse(json["time"]+"");
            try
            {
                curUserCount = json["count"] + "";
            }
            catch
            {
                curUserCount = "100000+";
                Debug.Log("count get error.");
            }
            Dictionary<string, object> myRankJson = json["myrank"] as Dictionary<string, object>;
            List<object> allRankJson = json["rank"] as List<object>;
            Debug.Log(json["myrank"].ToString()+"allRankJson.Count:" + allRankJson);
            if (myRankJson != null && myRankJson.Count > 0 && json["myrank"]+"" != "False" && json["myrank"]+"" != "false") {
				Debug.Log("myrank is not false.");
				mUserInfo = new AldeniaUserInfo();
				mUserInfo.mySelf = true;
				mUserInfo.nickName = myRankJson["nickname"]+"";
				mUserInfo.score = myRankJson["score"]+"";
				mUserInfo.rank = int.Parse(myRankJson["rank"]+"");
			}
            if (allRankJson != null && allRankJson.Count > 0)
            {
                // The array is reused while replies keep its length; a reply of another length
                // gets an array of its own.
                if (rankUsersInfo == null || rankUsersInfo.Length != allRankJson.Count)
                    rankUsersInfo = new AldeniaUserInfo[allRankJson.Count];
                try
                {
                    AldeniaUserInfo rankInfo;
                    int i = 0;
                    foreach (Dictionary<string, object> rankJson in allRankJson)
                    {
                        rankInfo = new AldeniaUserInfo();
                        rankInfo.userId = rankJson["uid"] + "";
                        rankInfo.nickName = rankJson["nickname"] + "";
                        rankInfo.score = rankJson["score"] + "";
                        rankInfo.rank = int.Parse(rankJson["rank"] + "");
                        rankUsersInfo[i] = rankInfo;
                        i++;
                    }
                }
                catch
                {
                    Debug.Log("allRankJson error.");
                }
            }
            // The rank reply's "reward" ({game, card}) is the prize the rank panel offers to claim.
            if (json.ContainsKey("reward")) reward = new AldeniaReward(Json.Serialize(json["reward"]), 0);
            // The refresh runs once parsing is done, even if some rows failed.
            SDKLinkUIManager.instance.refreshRank();
        }
    }
    public void updateNickName(string nickName) {
        mJavaClass.CallStatic("updateNickName");
    }
    #region  "复仇页的金币路标"
    /// <summary>
    /// Forwards the non-empty reply to the resurrection screen by message name.
    /// </summary>
    public void onGotBeatRat(string data) {
        if (data.Length == 0) {
            return;
        }
        Debug.Log("onGotBeatRat:" + data);
        UIManager.self.RescurrectionUI.SendMessage("onGotBeatOver", data);
    }
    public void getBeatRat(int score) {
        if (PaymentManagerDemo.instance.paymentSdk.isHaveInternet == false)
        {
            return;
        }
        Debug.Log("getBeatRat:" + score);
        // The score goes as text, and the reply comes back to onGotBeatRat.
        mJavaClass.CallStatic("getRateT",score+"", "onGotBeatRat");
    }
    #endregion
    #region chanelId获取
    public void getChannelID() {
        // Synchronous call that sets chanelId, which the channel checks below depend on.
        chanelId = mJavaClass.CallStatic<string>("getChannelId");
    }
    #endregion
    #region "排行榜提交分数"
    /// <summary>
    /// Goes to the channel SDK, not to the Java class. Offline, or without a channel SDK, nothing
    /// is sent.
    /// </summary>
    public void addRankData(string score) {
        if (PaymentManagerDemo.instance.paymentSdk.isHaveInternet == false)
            return;
        if(PlatformSDKManager.instance.channelSDK!=null){
            PlatformSDKManager.instance.channelSDK.submitScore(int.Parse(score));
        }
    } 
    #endregion
    #region "未知"
    public void login() {
		if(PlatformSDKManager.instance.channelSDK!=null){
			PlatformSDKManager.instance.channelSDK.login();
		}
    }
    /// <summary>
    /// False when there is no channel SDK.
    /// </summary>
    public bool isLogin(){
		if(PlatformSDKManager.instance.channelSDK!=null){
			return PlatformSDKManager.instance.channelSDK.isLogin();
		}
		return false;
	}
    #endregion
    #region "漏洞痕迹38"
    public void submitDistance(int distance) {
        if (RankManager.self.isHighDistance(distance) == false) {
            return;
        }
        Debug.Log("submitDistance2");
        
    }
    #endregion    
    #region "提交分数"
    /// <summary>
    /// Uploads a finished run only if it sets a new high score or a new high distance. The JSON
    /// text is only written to the log. The upload carries the values passed one by one through the
    /// setters, and uploadRankDataT is called after all of them.
    /// </summary>
    public void submitScore(int score) {
		int distance = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameDistance());
		if (RankManager.self.isHighScore(score) == false && RankManager.self.isHighDistance(distance) == false) {
			return;
		}
		Debug.Log("isGroup: " + ChallengeManger.self.enterSignType);
		int time = Mathf.FloorToInt(PlayerControl.self.RunTime);
		int baseScore = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore());
		string t = "{\"score\":\"" + score 
			+ "\",\"highDistance\":\"" + int.Parse(MD5Code.Decode(PlayerPrefs.GetString("highDistance", MD5Code.Encode("0")))) 
				+ "\",\"startTime\":\"" + startTime
				+ "\",\"nickbname\":\"" + UnityEngine.WWW.UnEscapeURL(PlayerPrefs.GetString("NickName", ""))                      
				+ "\",\"isJoinCp\":\"" + (isJoinFIFA ? 1 : 0) 
				+ "\",\"isGroup\":\"" + (int)ChallengeManger.self.enterSignType
				+ "\",\"deadRoadName\":\"" + (BearUIManager.getInstance().mInf.GetCurMap() != null ? BearUIManager.getInstance().mInf.GetCurMap().name : "")
				+ "\",\"totalPlayGameCount\":\"" +	totalPlayGameCount                                
				+ "\",\"kickCount\":\"" + PlayerData.self.GetAttackObstacle (ItemType.Obstacle_Destory) 
				+ "\",\"totalPrice\":\"" + PaymentManagerDemo.instance.paymentSdk.TotalPrice
				+ "\",\"totalMapCount\":\"" + BearUIManager.getInstance().mInf.getPassedMapCount() 
				+ "\",\"endTime\":\"" + DateTime.Now.ToString ("yyyy-MM-dd HH:mm:ss") + "\"}";
		Debug.Log("uploadScore:" + t);
		if (mJavaClass !=null) {
			Debug.Log("senduploadRankDataT-------------------------score: " + score
			          + "  runTime: " + time
			          + "  distance: " + distance
			          + "  Addscore: " + PlatformSDKManager.instance.mAddScore
			          + "  BaseScore: " + baseScore);
			mJavaClass.CallStatic("setGameScore", score);
			mJavaClass.CallStatic("setGameTime", time);
			mJavaClass.CallStatic("setGameDistance", distance);
			mJavaClass.CallStatic("setGameDeadRoadName", -1);
			mJavaClass.CallStatic("setGameOtherScore", PlatformSDKManager.instance.mAddScore);
			mJavaClass.CallStatic("setGameBaseScore", baseScore);
            mJavaClass.CallStatic("uploadRankDataT", "");
		}
	}
    #endregion
    #region "提交争霸赛分数"
    /// <summary>
    /// Sends a challenge score with the entered mode, last match id and current group id.
    /// </summary>
    public void submitChallengeScore(int score) {
        Debug.Log("submitChallengeScore");
        string t = "{\"type\":\"" + (int)ChallengeManger.self.enterSignType
				+ "\",\"machId\":\"" + ChallengeManger.self.LastMatchId
				+ "\",\"groupId\":\"" + ChallengeManger.groupId
				+ "\",\"score\":\"" + score + "\"}";
        Debug.Log("uploadChallengeScore:" + t);
        if (mJavaClass != null) {
			mJavaClass.CallStatic("addPkScoreT", t, "");
		}
    }
    #endregion

    #region "提交单人的组队PK的分数"
    public void submitSinglePKScore(int score) {
        Debug.Log("submitSinglePKScore");
        string t = "{\"type\":\"" + (int)ChallengeManger.self.enterSignType
              + "\",\"machId\":\"" + ((ChallengeManger.self.vsUIState == VSState.Win) == true ? ChallengeManger.self.getScoreList() : 0)
              + "\",\"groupId\":\"" + ChallengeManger.groupId
              + "\",\"score\":\"" + score + "\"}";
        Debug.Log("uploadSinglePKScore:" + t);
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("addPkScoreT", t, "");
        }
    }
    #endregion
    #region "获取活动"
    /// <summary>
    /// Parses an activity reply. An empty reply or a status other than 1 only shows the queued pop
    /// windows.
    /// </summary>
    public void onGotActivityData(string data) {
        if (data.Length == 0) {
            UIManager.self.showPopWindows();
            return;
        }
        string tempData = data;
        Dictionary<string, object> json = Json.Deserialize(tempData) as Dictionary<string, object>;
        if (json["status"].ToString() != "1")
        {
            UIManager.self.showPopWindows();
            return;
        }
        // A data value of "0" means no activity is running, and activity keeps its earlier value.
        if (json != null && json["data"].ToString() != "0")
        {
            activity = new AldeniaActivity();
            if (json["status"]+ "" == "1") {
                activity.status = int.Parse(json["status"]+"");
                Dictionary<string, object> activityJson = json["data"] as Dictionary<string, object>;
                if (activityJson != null && activityJson.ToString() != "0") {
                    activity.data = new AldeniatActivityData();
                    activity.data.type = int.Parse(activityJson["type"]+"");
                    activity.data.image = activityJson["image"]+"";
                    activity.data.value = activityJson["value"]+"";
                    Debug.Log("getActivityData_image:" + activityJson["image"]);
                }
            }
        }
        // An existing activity image object is destroyed before a new one is made, so only one
        // exists at a time. A reply with no activity data ("0" or not an object) has no image.
        if (activity != null && activity.data != null && activity.data.image.Length > 0) {
            if (activityImage != null)
                Destroy(activityImage);
            activityImage = new GameObject();
            activityImage.transform.position = new Vector3(mCamera.transform.position.x - 0.5f, mCamera.transform.position.y - 0.5f, mCamera.transform.position.z + 1.5f);
            activityImage.name = "AldeniaActivityImage";
            StartCoroutine(loadActivityImg(activity.data.image));
        }
    }
    public void getActivity() {
        Debug.Log("showInitAdT");
        if (mJavaClass!=null) {
            // Player data is sent before the ad page asks for it.
            SetPlayerBaseData();
			mJavaClass.CallStatic("getAdPage");
            Debug.Log("getAdPage-------------committed");
        }
    }
    #endregion
    #region "设置本地数据"
    /// <summary>
    /// Pushes score, charges and an owned-items string to the Java side. The string lists each role
    /// as "4_roleNumber_unlocked_lives", with -1 lives when locked, then each pet as
    /// "8_petId_isCollected_level". For example, role 0 unlocked with 3 lives and role 1 locked
    /// give "4_1_1_3,4_2_0_-1,".
    /// </summary>
    void SetPlayerBaseData() {
        int score = RankManager.self.getRankScore(0);
        int dayCharge = PaymentManagerDemo.instance.paymentSdk.DayCharge;
        int totalPrice = PaymentManagerDemo.instance.paymentSdk.TotalPrice;
        string ownEffectiveEquipStr = "";
        for (var t = 0; t < RoleManager.self.MaxRoleNum; t++) {
            var c = RoleManager.self.IsRoleUnlock(t);
            ownEffectiveEquipStr += "4_" + (t + 1) + "_" + (c ? 1 : 0) + "_" + (c ? RoleManager.self.CurLifes[t] : - 1) + ",";
        }
        // Errors while listing pets are swallowed, so the role part is still sent.
        try {
            PetEggManager manager = PetEggManager.GetInstance();
            foreach (string key in manager.petEggDic.Keys) {
                PetEggNode node = manager.petEggDic[key];
                ownEffectiveEquipStr += "8_" + node.petId + "_" + node.isCollected + "_" + node.level + ",";
            }
        }
        catch { }
        Debug.Log("payerInfo : " + ownEffectiveEquipStr);
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("setPlayerScore", score);
            mJavaClass.CallStatic("setPlayerDayCharge", dayCharge);
            mJavaClass.CallStatic("setPlayerTotalPrice", totalPrice);
            mJavaClass.CallStatic("setPlayerLevel", -1);
            mJavaClass.CallStatic("setPlayerDropCount", ownEffectiveEquipStr);
            Debug.Log("setPlayerDropCount------committed----------------");
        }
    }
    #endregion
    #region "当争霸赛信息加载完成之后进入各种挑战界面"
    [ContextMenu("测试进入争霸赛")]
	public void testCompetition(){
		JumpIntoGameType("competition");
	}
	/// <summary>
	/// Opens the challenge screen named by type. Any other value, including the default "normal",
	/// opens nothing.
	/// </summary>
	public void JumpIntoGameType(string type = "normal") {
        Debug.Log("JumpIntoGameType:" + type);
        if (type == "fullPK"){
            UIManager.self.ShowPanel(UIManager.self.choseUI, true);
		} else if (type == "singlePK"){
            UIManager.self.ShowPanel(UIManager.self.singleChoseUI, true);
		}else if(type == "CP"){
            UIManager.self.ShowPanel(UIManager.self.FIFAUI, true);
        }else if(type == "competition"){
            UIManager.self.ShowPanel(UIManager.self.competitionUI, true);
        }
	}
    #endregion
    #region "漏洞痕迹25"
    /// <summary>
    /// Downloads the activity image and, if the activity panel may show now, puts the texture on
    /// activityImg and queues the panel before showing pop windows.
    /// </summary>
    private IEnumerator loadActivityImg(string imgPath) {
        WWW www = new WWW(imgPath);
        yield return www;
        if (UIManager.self.isShowActivityPanel()) {
            activityImg.renderer.material.mainTexture = www.texture; 
            UIManager.self.addPopWindow(SDKLinkUIManager.instance.activityPanel.show);
            UIManager.self.showPopWindows();
        }
        Debug.Log("loadActivityImageSuccess:" + imgPath);
    }
    #endregion
    /// <summary>
    /// Acts on the activity type: 1 or 2 go to the platform callback, 3 opens value as a URL, and 4
    /// opens the first screen. Other types only destroy the image.
    /// </summary>
    public void onActivityClick() {
        if (activity == null) {
            return;
        }
        Destroy(activityImg);
        if (activity.data.type == 1 || activity.data.type == 2) {
            PlatformSDKManager.instance.activityCallback(activity.data.type);
        } else if (activity.data.type == 3)
            Application.OpenURL(activity.data.value??"");
        else if (activity.data.type == 4)
            UIManager.self.ShowPanel(UIManager.self.firstUI, true);
    }
    #region "解锁兑换过来的角色和物品"
    public void unlockBtn() {
		// Lets the role screen start a game again, but only while it is active.
		if (RoleUI.self != null && RoleUI.self.gameObject.activeInHierarchy) {
			RoleUI.self.isCanPlay = true;
		}
	}
    #endregion
    #region "兑换取消回调"
    /// <summary>
    /// Answers the Java side about the first exchanged item, given as "type_id". For type 4 (role)
    /// or 8 (pet), b is true only when the item is not owned yet; any other type gives true. For
    /// example, "4_2" with role 2 locked sends true.
    /// </summary>
    public void checkExchange(string data) {
        Dictionary<string, object> json = Json.Deserialize(data) as Dictionary<string, object>;
        List<object> datas = json["data"] as List<object>;
        bool b = true;
        string id = datas[0] + "";
        string types = (id.Split('_')[0]);
        string temp = (id.Split('_')[1]);
        if (types == "4" || types == "8") {
            if (types == "4") {
                b = !RoleManager.self.IsRoleUnlock(int.Parse(temp));
            } else {
                b = !PetEggManager.GetInstance().isGotPet(int.Parse(temp));
            }
        } else {
            b = true;
        }
        mJavaClass.CallStatic("checkExchange", data, b);
    }
    #endregion
    #region ""
    #region 游戏启动信息
	//解析如oldRank、noads。。。的状态开关数据
    private string GetStringFromDic(Dictionary<string, object> dic, string key, string defaultVal = "") {
        // Returns the value's text, or defaultVal when the key is absent.
        if (dic.ContainsKey(key)) {
            return dic[key].ToString();
        } else
            return defaultVal;
    }
    

    /// <summary>
    /// Applies the startup config. Step log 5 comes first and step log 6 last. An empty reply only
    /// runs the pet update check, and status 0 returns with no further step.
    /// </summary>
    public void onGotPackageListData(string data) { //注意总是会走入这里，但是某些区配置文件不含json，就无法获
        //取一些数据
        DevieceLogManager.instance.sendStepLog(5);
        if (data.Length == 0){
            PetUpdateController.self.checkUpdate();
            return;
        }
		Dictionary<string, object> tempJson = Json.Deserialize(data) as Dictionary<string, object>;
        if (tempJson["status"] + "" == "0") {
            return;
        }
        Debug.Log("gotPackgeData,dropActId:"+dropActId);

        // Every key in the param block is optional, and only keys that are present change their
        // field. Some fields are also saved to PlayerPrefs so Awake can restore them next launch.
        if (tempJson["param"] != null) {
            Dictionary<string, object> json = tempJson["param"] as Dictionary<string, object>;
            if (json.ContainsKey("RewardConfirm")) {
                isShowRewardConfirm = int.Parse(json["RewardConfirm"] + "") == 1;
                Debug.Log("isShowGetCharge----------------"+isShowRewardConfirm);
            }
            if (json.ContainsKey("isOpenTelBtn")){
                isShowGetCharge = int.Parse(json["isOpenTelBtn"] + "") == 1;
                Debug.Log("isShowGetCharge:"+ isShowGetCharge );
            }
            if(json.ContainsKey("RewardLable")){
                isShowRewardLable = int.Parse(json["RewardLable"]+"")==1;
                Debug.Log("isShowRewardLabel------------"+ isShowRewardLable);
            }
            if (json.ContainsKey("ShowBox"))
            {
                isShowActivityBox = int.Parse(json["ShowBox"] + "") == 1;
                Debug.Log("isShowActivityBox------------------   " + isShowActivityBox);
            }
            if (json.ContainsKey("payResurrection"))
            {
                isShowPayResurrection = int.Parse(json["payResurrection"] + "") == 1;
            }
            if (json.ContainsKey("isShowCostConfirm"))
            {
                isShowLackWealthUI = int.Parse(json["isShowCostConfirm"] + "") == 1;
            }
            if (json.ContainsKey("isPushPetEgg"))
            {               
                isPushPetEgg = int.Parse(json["isPushPetEgg"] + "") == 1;
            }
            if (json.ContainsKey("isShowBuyOrGet"))
            {
                isShowBuy = int.Parse(json["isShowBuyOrGet"] + "") == 1;
            }
            if (json.ContainsKey("isPushGuangtouqiang"))
            {
                isPushGuangtouqiang = int.Parse(json["isPushGuangtouqiang"] + "") == 1;
            }

            if (json.ContainsKey("isShowDemoGift"))
            {
                isShowDemoGift = int.Parse(json["isShowDemoGift"] + "") == 1;
            }

            if (json.ContainsKey("isShowChristmasPetGift"))
            {
                isShowChristmasPetGift = int.Parse(json["isShowChristmasPetGift"] + "") == 1;
            }

            if (json.ContainsKey("isShowSmallAmountGift"))
            {
                isShowSmallAmountGift = int.Parse(json["isShowSmallAmountGift"] + "") == 1;
                Debug.Log("isShowSmallAmountGift---------:"+ isShowSmallAmountGift);
            }
            if (json.ContainsKey("SmallAmountGiftProbability"))
            {
                SmallAmountGiftProbability = int.Parse(json["SmallAmountGiftProbability"] + "");
                Debug.Log("SmallAmountGiftProbability---------:" + SmallAmountGiftProbability);
            }
            if (json.ContainsKey("SmallAnoutGiftCount"))
            {
                showSmallAmountGiftCount = int.Parse(json["SmallAnoutGiftCount"] + "");
                Debug.Log("showSmallAmountGiftCount---------:" + showSmallAmountGiftCount);
            }
            if (json.ContainsKey("SmallAmountGiftPos"))
            {
                SmallAmountGiftPos = json["SmallAmountGiftPos"].ToString().Split('_');
                Debug.Log("SmallAmountGiftPos---------:" + json["SmallAmountGiftPos"].ToString().Split('_'));
            }

            if (json.ContainsKey("localOrChargeGift"))
            {
                localOrChargeGift = int.Parse(json["localOrChargeGift"] + "") == 1;
            }
            if (json.ContainsKey("NewYearActSwitch"))
            {
                NewYearActSwitch = int.Parse(json["NewYearActSwitch"] + "");
            }
            if (json.ContainsKey("NewYearActVersion"))
            {
                NewYearActVersion = int.Parse(json["NewYearActVersion"] + "");
            }
            if (json.ContainsKey("IsPushNewyearAct"))
            {
                IsPushNewyearAct = int.Parse(json["IsPushNewyearAct"] + "") == 1;
            }
            if (json.ContainsKey("IsShowActBtn"))
            {
                IsShowActBtn = int.Parse(json["IsShowActBtn"] + "") == 1;
            }
            if(json.ContainsKey("isDoCharge_newResurrection")){
                PlayerPrefs.SetInt("isDoCharge_newResurrection",int.Parse(json["isDoCharge_newResurrection"]+""));
            }
            if(json.ContainsKey("isDoCharge_newResurrectionOnce")){
                PlayerPrefs.SetInt("isDoCharge_newResurrectionOnce",int.Parse(json["isDoCharge_newResurrectionOnce"]+""));
            }

            if (json.ContainsKey("datetimes")){
                datatimes = json["datetimes"].ToString();//2017-01-11 01:25:32
                Debug.Log("datatimes----------------:" + datatimes);
            }
            // This uses the value kept from an earlier reply too, even if this reply had no
            // datetimes key.
            if (datatimes != ""){
                string[] str = datatimes.Split(' ');
                if (str.Length > 1 && str[1] != null) {
                    StartCountDown(str[1]);
                }               
                Debug.Log("ongotpackage-------------:" + "ResetLoginDay()");
                JewelManager.instance.ResetLoginDay();               
            }           
            if (PlayerControl.self != null)
            {
                // For the Channel_MiChunJing build the box stays hidden whatever ShowBox says.
                if (PlatformSDKManager.instance.aldeniaSdk.IsXiaomi())
                {
                    PlayerControl.self.isShowBox = false;
                }
                else { PlayerControl.self.isShowBox = isShowActivityBox; }               
            }           
            if (json.ContainsKey("car")) {
                isShowCar = int.Parse(json["car"] + "") == 1;
                PlayerPrefs.SetInt("local_isShowCar", isShowCar == true ? 1 : 0);
            }
            if (json.ContainsKey("confirm")) {
                isPayConfirm = int.Parse(json["confirm"] + "") == 1;
                PlayerPrefs.SetInt("local_isPayConfirm", isPayConfirm == true ? 1 : 0);
            }
            if (json.ContainsKey("isCp")) {
                isOpenCp = int.Parse(json["isCp"] + "") == 1;
            }
            if (json.ContainsKey("serverCpId")) {
                string serverCpId = json["serverCpId"]+"";
                Debug.Log("serverCpId: "+serverCpId+ "   clientCpId: "+clientCpId);
                // When the server id is "0" or differs from the stored one, a joined player is
                // marked not joined and the stored id is updated. For example, stored "3", server
                // "4" and joined give not joined with stored "4". Players who had not joined keep
                // the old id.
                if (serverCpId == "0" || serverCpId != clientCpId) {
                    if (isJoinFIFA) {
                        isJoinFIFA = false;
                        clientCpId = serverCpId;
                    }
                }
		}
		// Despite the indentation, this and the blocks below are still inside the param block.
		if (json.ContainsKey("competitionData")) {
			competitionParam = int.Parse(json["competitionData"]+"");
			PlayerPrefs.SetInt("local_comptitionData",competitionParam);
        }
        if (json.ContainsKey("competitionCon")) {
            competitionCondistion = json["competitionCon"]+"";
            PlayerPrefs.SetString("local_competitionCondistion",competitionCondistion);
        }
        if (json.ContainsKey("isOpenRoleBtn"))
        {
             isOpenRoleBtn = int.Parse(json["isOpenRoleBtn"] + "") == 1;
        }
            // isOpenCp is saved whether or not the key arrived.
            PlayerPrefs.SetInt("local_isOpenCp", isOpenCp == true ? 1 : 0);            
            // Always cleared, whatever the reply holds.
            isOpen360RankPk = false;
            if (json.ContainsKey("is360RankBounce")){
                is360RankBounce = int.Parse(json["is360RankBounce"] + "") == 1;
            }
            if (json.ContainsKey("Rank360Time")){
                Rank360Time = json["Rank360Time"] + "";
            }
            if (json.ContainsKey("isPk")) {
                isOpenPk = int.Parse(json["isPk"] + "") == 1;
                PlayerPrefs.SetInt("local_isOpenPk",isOpenPk == true ? 1 : 0);
                Debug.Log("isOpenPK----------:"+isOpenPk);
            }
            if (json.ContainsKey("vipGift"))
            {
                isOpenVipGift = int.Parse(json["vipGift"] + "") == 1;
                PlayerPrefs.SetInt("local_isOpenVipGift", isOpenVipGift == true ? 1 : 0);
            }

            if (json.ContainsKey("version")) {
                version = int.Parse(json["version"] + "");
                PlayerPrefs.SetInt("local_version", version);
            }
            if (json.ContainsKey("petCharge")) {
                petCharge = int.Parse(json["petCharge"] + "");
            }
            if (json.ContainsKey("submit360Score")) {
                submit360Score = int.Parse(json["submit360Score"] + "");
            }
            if (json.ContainsKey("petEggPrices")) {
                FairyManager.self.petEggPrices = json["petEggPrices"] + "";
            }
            if (json.ContainsKey("cpCon")) {
                conditionStr = json["cpCon"]+"";
                PlayerPrefs.SetString("local_conditionStr", conditionStr ?? "");
            }
			// Rebuilt even without a cpCon key, from the value restored in Awake.
			parseCPCondition();
            if (json.ContainsKey("channelIcon")) {
                isShowChannelIcon = int.Parse(json["channelIcon"] + "") == 1;
                PlayerPrefs.SetInt("local_isShowChannelIcon", isShowChannelIcon == true ? 1 : 0);
            }
            if (json.ContainsKey("petHatchCost")) {
                speedUpDiamondPerHour = int.Parse(json["petHatchCost"] + "");
                PlayerPrefs.SetInt("local_speedUpDiamondPerHour", speedUpDiamondPerHour);
            }
            if (json.ContainsKey("cmScore")){
                isShowQGameIcon = int.Parse(json["cmScore"] + "") == 1;
            }
            // The icon needs both the cmScore switch and a payment SDK with isCM set. On the
            // Channel_QGame build, the store then opens at once.
            if (PaymentManagerDemo.instance.paymentSdk.isCM == false){
                isShowQGameIcon = false;
            }
            if (isShowQGameIcon == true && PlatformSDKManager.instance.scriptDefineSymbol == "Channel_QGame"){
                openStore();
            }
            if (json.ContainsKey("configVerV2"))
            {
                Debug.Log("configVersion:" + json["configVerV2"]);
                int configVer1 = 0;
                
                // Only a positive integer is stored, and it restarts the config update manager.
                // Other values are logged and ignored.
                if (int.TryParse(json["configVerV2"] + "", out configVer1))
                {
                    if (configVer1 > 0)
                    {
                        GameDataManager.setVal(G_DataType.CONFIG_VER_V2, configVer1);

                        if (ConfigUpdateManager.instance != null)
                        {
                            ConfigUpdateManager.instance.Initialize();
                        }
                    }
                }
                Debug.Log("break1");
            }

            if (json.ContainsKey("petConfig"))
            {
                PaymentManagerDemo.instance.publicData.serverPetVersion = int.Parse(json["petConfig"] + "");

                Debug.Log("break2");
            }
            // The main UI is refreshed after the switches above are set, so it reads the new
            // values.
            if (MainUI.self != null && MainUI.self.gameObject.activeInHierarchy)
            {
                MainUI.self.SetUI();
            }
            isGetMainuiSetDate = true;
            Debug.Log("break3");

            if (json.ContainsKey("dropList")){
                ItemDropMgr.setActivityData(json["dropList"]+"");
            }
            if (json.ContainsKey("petDistance"))
            {
                firstPackageDis = int.Parse(json["petDistance"] + "");
            }
            if (json.ContainsKey("isshare"))
            {
                isShowShare = (json["isshare"] + "")=="1";
            }
            if (json.ContainsKey("isShowBounce"))
            {
                isShowBounce = (json["isShowBounce"] + "")=="1";
                Debug.Log("aldeniaisShowBounce: "+isShowBounce);
            }
            if (json.ContainsKey("isFirstShowBounce"))
            {
                isFirstShowBounce = (json["isFirstShowBounce"] + "") == "1";
                Debug.Log("aldeniaisFirstShowBounce: "+isFirstShowBounce);
            }
            if (json.ContainsKey("isOpenSwitchRole"))
            {
                isOpenSwitchRole = int.Parse(json["isOpenSwitchRole"] + "") == 1;
            }
            if (json.ContainsKey("isXiaomiTest"))
            {
                isXiaomiTest = int.Parse(json["isXiaomiTest"] + "") == 1;
            }
            if (json.ContainsKey("isOpenClickResurrection"))
            {
                // These keys are written to PlayerPrefs and read back at once, so the field
                // matches what is saved.
                PlayerPrefs.SetInt("isOpenClickResurrection", int.Parse(json["isOpenClickResurrection"]+""));
                 isOpenClickResurrection = PlayerPrefs.GetInt("isOpenClickResurrection",1)==1;
            }

            if (json.ContainsKey("ClickLimitCounts"))
            {
                PlayerPrefs.SetInt("ClickLimitCounts",int.Parse(json["ClickLimitCounts"]+""));
                ClickLimitCounts = PlayerPrefs.GetInt("ClickLimitCounts",60);
            }

            if (json.ContainsKey("isDrawLuckyBag"))
            {
                PlayerPrefs.SetInt("isDrawLuckyBag", int.Parse(json["isDrawLuckyBag"] + ""));
                isDrawLuckyBag = PlayerPrefs.GetInt("isDrawLuckyBag",1)==1;
            }
            if(json.ContainsKey("isLuckyBagByRate")){
                PlayerPrefs.SetInt("isLuckyBagByRate",int.Parse(json["isLuckyBagByRate"]+""));
                isLuckyBagByRate = PlayerPrefs.GetInt("isLuckyBagByRate",0)==1;
            }
            if (json.ContainsKey("LuckyBagDrawRate"))
            {
                PlayerPrefs.SetString("LuckyBagDrawRate", json["LuckyBagDrawRate"].ToString());
                LuckyBagDrawRate = PlayerPrefs.GetString("LuckyBagDrawRate", "1_20,2_40,3_60");
            }
             if(json.ContainsKey("RedEnvelopeOpenFailedRate")){
                 PlayerPrefs.SetString("RedEnvelopeOpenFailedRate",json["RedEnvelopeOpenFailedRate"]+"");
                 RedEnvelopeOpenFailedRate = PlayerPrefs.GetString("RedEnvelopeOpenFailedRate","1_0,2_0,3_0");
            }

            if (json.ContainsKey("isRedEnvelopeOpenFailedControl"))
            {
                PlayerPrefs.SetInt("isRedEnvelopeOpenFailedControl", int.Parse(json["isRedEnvelopeOpenFailedControl"] + ""));
                isRedEnvelopeOpenFailedControl = PlayerPrefs.GetInt("isRedEnvelopeOpenFailedControl",0) == 1? true: false;
            }
            //  争霸赛报名费用基数  10,11(双人)
            if (json.ContainsKey("tickets")){
                string fullTicketStr = json["tickets"] + "";
                ChallengeManger.self.setJoinFee(fullTicketStr);
            }
            //  争霸赛报名费用基数  1,2(单人)
            if (json.ContainsKey("tickets1")){
                string singleTicketStr = json["tickets1"] + "";
                ChallengeManger.self.setSingleJoinFee(singleTicketStr);
            }
            // Rewards are applied only when all seven keys are present.
            if (json.ContainsKey("reward1") && json.ContainsKey("reward2") && json.ContainsKey("reward3") && json.ContainsKey("reward4") && 
                json.ContainsKey("reward5") && json.ContainsKey("reward6") && json.ContainsKey("rewards")){
                ChallengeManger.self.setReward(json["reward1"] + "", json["reward2"] + "", json["reward3"] + "", json["reward4"] + "", json["reward5"] + "", json["reward6"]+"",json["rewards"]+"");
            }
            if (json.ContainsKey("scoreList")){
                ChallengeManger.self.setScoreList(json["scoreList"] + "");
            }
            if (json.ContainsKey("DeadGiftBox")){
                DeadGiftBox = json["DeadGiftBox"].ToString();
            }
            if (json.ContainsKey("DoubleGiftBox")){
                DoubleGiftBoxManager.Instance.serverData = json["DoubleGiftBox"].ToString();
            }
            if (json.ContainsKey("ShowCjGifts")){
                ShowCjGifts = json["ShowCjGifts"].ToString();
            }
            if (json.ContainsKey("ShowBtUI")){
                ShowBtUI = json["ShowBtUI"].ToString();
            }

        }
		// The startup reply must carry a "charge" list. With fewer than two entries the previous
		// values stay.
		List<object> chargeIndex = tempJson["charge"] as List<object>;
		if (chargeIndex.Count > 1) {
            showChargeIndex = int.Parse(chargeIndex[0]+"");
            showChargeProp = int.Parse(chargeIndex[1]+"");
		}
        Debug.Log("showChargeIndex:"+showChargeIndex+"_"+showChargeProp+",firstPackageDis:"+firstPackageDis);
		// After the config is applied, the main UI activity icons refresh and the pet update check
		// runs.
		if (UIManager.self != null) UIManager.self.refreshMainUIActIcon();
        PetUpdateController.self.checkUpdate();
        DevieceLogManager.instance.sendStepLog(6);
    }

    public void getPackageListData() {
        Debug.Log("getPackageListData.");
        // The reply comes back to onGotPackageListData.
        mJavaClass.CallStatic("getPacksListT", "onGotPackageListData");
    }
    #endregion
    #region "兑换码返回信息"
    /// <summary>
    /// An empty reply is ignored. Otherwise the game center UI parses the raw text.
    /// </summary>
    public void onGotCDKeyData(string data) {
        if (data.Length == 0) {
            return;
        }
        Debug.Log("onGotCDKeyData:" + data);
        UIManager.self.gameCenterUI.onGotPackageData(data);
    }
    #endregion
    #region ""
#region "分享成功后的奖励的发放"
    /// <summary>
    /// Shows the reward for sharing. The score screen's share state is set to 2 when that screen
    /// exists, and the reward text from WordConfig appears as a Java toast.
    /// </summary>
    public void addUserItem(string awardStr) {
        if (ScoreCountPanel.self != null)
        {
            ScoreBoard.self.ShowWeiXinShare = 2;
        }
        Debug.Log("addUserItem" + awardStr);
        string tipStr = "";
		tipStr = WordConfig.addUserItem(awardStr);
		Debug.Log("tipStr: " + tipStr);

		Debug.Log ("showToastT");
		mJavaClass.CallStatic("showToastT",tipStr);
    }
    #endregion
    #region "充值回调（分享完，也通过这里）"
    public void giveUserReward(string data) { //微信分享本步骤会多次执行
        Debug.Log("giveUserReward:" + data);
        WordConfig.giveUserAward(data); //这里包括家奖励，并弹出提示，
    }
    #endregion
    #region "Loading 画面点击"
	/// <summary>
	/// Builds the CdKeyApi class handle on first use and opens its page with the current activity
	/// and gameName.
	/// </summary>
	public void openTencentH5Page(){
		Debug.Log("openTencentH5Page");
		if(tencentLTSDK==null)tencentLTSDK= new AndroidJavaClass("com.letang.cdkeysdk.api.CdKeyApi");
		Debug.Log("tencentLTSDK:"+tencentLTSDK);
		if(tencentLTSDK!=null){
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
				using (AndroidJavaObject activity = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
					Debug.Log("callTencentH5");
					tencentLTSDK.CallStatic("showH5Page",activity,gameName);
				}
			}
		}
	}
	#endregion
	#region "兑换码兑换"
	/// <summary>
	/// Looks up a role name by index. A non-numeric or out-of-range index throws.
	/// </summary>
	private string getRoleName(string index) {
        return WordConfig.ROLE_NAMES[int.Parse(index)];
    }
    #endregion
    public void getCDKeyData(string cdKey) {
        // Offline only the tip is shown. The reply reaches onGotCDKeyData.
        if (PaymentManagerDemo.instance.paymentSdk.isHaveInternet == false)
        {
            UIManager.self.internetTipUI.Show();
            return;
        }
		Debug.Log("getCDKeyData.");
		mJavaClass.CallStatic("getCDKeyT", cdKey, "onGotCDKeyData");
    }
    public void getPuzzlePieceData() {
        Debug.Log("getPuzzlePieceData.");
        mJavaClass.CallStatic("getPuzzlePiecesT", "onGotPuzzlePieceData");
    }
    /// <summary>
    /// This reply uses "state", not "status". Success needs both state and data to be "1"; anything
    /// else reports failure to ItemDropMgr.
    /// </summary>
    public void onGotPuzzlePieceData(string data) {
        if (data.Length == 0) {
            return;
        }
        Debug.Log("onGotPuzzlePieceData:" + data);
        Dictionary<string, object> json = Json.Deserialize(data) as Dictionary<string, object>;
        if (json["state"] + "" == "1" && json["data"] + "" == "1") {
            ItemDropMgr.ServerCallback(true);
        } else
            ItemDropMgr.ServerCallback(false);
    }
    #endregion
    #region "发送日志"
    /// <summary>
    /// Hands the death log straight to SendLogManager.
    /// </summary>
    public void sendPlayLog(int score,int distance,int revieveCount,string heroId = "",int coin=0) {
        SendLogManager.instance.SendDeathLog(score, distance, revieveCount,heroId,coin);
    }
    #endregion
    #region "设置360排行榜皮肤"
    /// <summary>
    /// Extra coins from a VIP bonus given as a percent. With 150 coins and "20%" it gives floor(150
    /// × 0.2) = 30. Text without '%', or rank-PK mode, gives 0.
    /// </summary>
    private int GetVipAddCoin() {
		int tempVal = 0;
		if (!PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel) {
			if (VipManager.instance.getBuffCoinAdd().Contains("%")) {
				tempVal = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetPlayCoin() * (float.Parse(VipManager.instance.getBuffCoinAdd().Substring(0, VipManager.instance.getBuffCoinAdd().Length - 1)) / 100f));
			}
		}
		return tempVal;
	}
    
    /// <summary>
    /// Entered from the rank page: stores the uid, switches to rank-PK mode, then opens the shop
    /// view and closes the rank panel.
    /// </summary>
    public void rank360EnterRoleUI(string uid) {
        Debug.Log("rank360EnterRoleUI");
		PlayerData.self.uid = uid;
		Set360RankPkModel (true);
		if (UIManager.self.MainUI != null)
			UIManager.self.MainUI.SendMessage("OnShop", SendMessageOptions.DontRequireReceiver);
		UIManager.self.ShowPanel(UIManager.self.Rank360UI, false);
    }
    #endregion
    #region "提交消费成功的日志"
    /// <summary>
    /// Forwards the item id, count and cost type to SendLogManager, with item type 0 and the item
    /// id as the type id.
    /// </summary>
    public void sendCoinCostLog(int itemId,int diamNum=0,CostType costType = CostType.None,int itemType = 0,int itemTypeId=0) {    //道具itemId，个数diamNum，costType花费宝石（只有此数据填入），道具类型itemType,具体实物类型tmeTypeId
        SendLogManager.instance.SendCostLog(itemId,diamNum,costType,0,itemId);
    }
    #endregion
    #region "提交充值成功的日志"
    public void sendChargeLog(int chargeId) {
        SendLogManager.instance.SendChargeLog(chargeId);
    }
    #endregion
    #region "挑战界面的报名日志传输"
    /// <summary>
    /// Log id 7, with the page taken from LogType.Challenge. Nothing is sent offline.
    /// </summary>
    public void sendCompetitionLog(int logId) {
        if (PaymentManagerDemo.instance.paymentSdk.isHaveInternet == false)
            return;
        string t = "{\"logid\":\"7\",\"id\":\"" + logId + "\",\"page\":\"" + (int)LogType.Challenge + "\"}";
        Debug.Log("sendCompetitionLog:" + t);
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("addRechargeLogT", t, "");
        }
    }
    #endregion
    #region "宠物页面日志传输"
    /// <summary>
    /// Log 7 for a pet charge. The amount comes from getChargeMoney.
    /// </summary>
    public void sendPetLog1(int chargeId) {
        if (PaymentManagerDemo.instance.paymentSdk.isHaveInternet == false)
            return;
        int money = getChargeMoney(chargeId);
        string t = "{\"logid\":\"7\",\"chargeId\":\"" + chargeId + "\",\"money\":\"" + money + "\"}";
        Debug.Log("sendChargeLog:" + t);
        if (mJavaClass != null) {
            mJavaClass.CallStatic("addRechargeLogT", t, "");
        }
    }

    /// <summary>
    /// Same as sendPetLog1 but with log id 8.
    /// </summary>
    public void sendPetLog2(int chargeId) {
        if (PaymentManagerDemo.instance.paymentSdk.isHaveInternet == false)
            return;
        int money = getChargeMoney(chargeId);
        string t = "{\"logid\":\"8\",\"chargeId\":\"" + chargeId + "\",\"money\":\"" + money + "\"}";
        Debug.Log("sendChargeLog:" + t);
        if (mJavaClass != null) {
            mJavaClass.CallStatic("addRechargeLogT", t, "");
        }
    }
    #endregion

    #region "每日任务日志"

    /// <summary>
    /// Sends a task log only when the server switched that log id on. A null logsFlag lets it
    /// through; an array shorter than logId throws.
    /// </summary>
    public void sendTaskLog(int taskId) {
        if (PaymentManagerDemo.instance.paymentSdk.isHaveInternet == false)
        {
            return;
        }
            int logId = (int)JLog.Task;
           if(logsFlag!=null && logsFlag[(int)logId-1]!= 1)return;
		string t = "{\"logid\":\"" + logId + "\",\"taskId\":\"" + taskId + "\"}";
        Debug.Log("sendTaskLog:" + t);
        if (mJavaClass != null) {
			mJavaClass.CallStatic("addRechargeLogT", t, "");
		}
		Debug.Log("sendTaskLogOver.");
    }
    #endregion

    #region "广告开关"
    /// <summary>
    /// Takes "flag_payId|rest". Flag "0" does nothing. Otherwise isDoCharge is true when payId has
    /// not been paid once, and rest goes to isShowAd with it. For example, "1_7|x" with
    /// PayByIdOnce_7 unset sends ("x", true). Text without '|' or '_' throws.
    /// </summary>
    public void IsCanDoCharge(string str) {//暂时不能test,会随着运营需求的不同测试而改变，不能随便改变。到时候，实际的测试会用0，和1 ，和2，都会走入这里
        if (str == null) {
            return;
        }
		Debug.Log ("IsCanDoCharge");
		string[] temp = str.Split('|');

		string[] types = temp[0].Split('_');
		if (types[0] == "0") {
			return;
		}
		bool isDoCharge = false;
        if (!IsPayOnce(types[1]))
            isDoCharge = true;
        Debug.Log("IsCanDoCharge   ------:" + isDoCharge + "-----------:" + temp[0]);
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("isShowAd", temp[1], isDoCharge);
        }
    }
    public bool IsPayOnce(string payId) {
        // A purchase counts as done once its PlayerPrefs key holds 1.
        return PlayerPrefs.GetInt("PayByIdOnce_" + payId, 0) == 1;

    }
    /// <summary>
    /// Fixed amounts for charge ids 1 to 8, such as 5 giving 4. Any other id gives 0.
    /// </summary>
    private int getChargeMoney(int chargeId) {
        int money = 0;
        switch (chargeId) {
            case 1:
                money = 6;
                break;
            case 2:
                money = 2;
                break;
            case 3:
                money = 2;
                break;
            case 4:
                money = 2;
                break;
            case 5:
                money = 4;
                break;
            case 6:
                money = 2;
                break;
            case 7:
                money = 2;
                break;
            case 8:
                money = 2;
                break;
        }
        return money;
    }
    #endregion

    #region "购买页是否需要小额提示"
    public bool isNeedSmallBuyTip() {
        return false;
    }
    #endregion

    #region "是否显示限购,不成功的是否需要大额购买"
    /// <summary>
    /// True only for the four listed channel ids.
    /// </summary>
    public bool isShowBuyLable(){
        if (PlatformSDKManager.instance.aldeniaSdk.chanelId == "1000000" || PlatformSDKManager.instance.aldeniaSdk.chanelId == "0001582" || PlatformSDKManager.instance.aldeniaSdk.chanelId == "0002160" || PlatformSDKManager.instance.aldeniaSdk.chanelId == "2000000") return true;
        else return false;      
    }
    /// <summary>
    /// The four listed channels always show it. Others follow the server switch.
    /// </summary>
    public bool IsShowLackWealthUI(){
        if (isShowBuyLable())return true;
        return isShowLackWealthUI;
    }
    #endregion

    #region "是否显示宠物蛋弹窗推送"
    public bool IsShowPetEggPushUI() {
        // Needs the server switch on and a channel outside the four listed in isShowBuyLable.
        if (isPushPetEgg && !isShowBuyLable()) return true;
        else return false;
    }
    #endregion
    #region "判断是否是小米的渠道"
    /// <summary>
    /// Decided by the build's define symbol, not by chanelId.
    /// </summary>
    public bool IsXiaomi(){
        if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_MiChunJing")return true;
        else return false;
    }
    public bool IsOppoChannel(){
        return PlatformSDKManager.instance.scriptDefineSymbol == "Channel_Oppo";
    }
    /// <summary>
    /// Plain comparison against the id from getChannelID. It is false while chanelId is still empty
    /// and the argument is not.
    /// </summary>
    public bool IsSpecifyChannel(string id)
    {

        if(chanelId== id)
            return true;
        return false;
    }
    #endregion

    #region "是否显示xxx点"
    /// <summary>
    /// Hidden for two define symbols and two channel ids, and shown for everything else.
    /// </summary>
    public bool IsShowlimitGift() {
        if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_YouYouCun"
            || PlatformSDKManager.instance.scriptDefineSymbol == "Channel_MiChunJing" 
            || PlatformSDKManager.instance.aldeniaSdk.chanelId == "0002160"
            || PlatformSDKManager.instance.aldeniaSdk.chanelId == "2000000")
            return false;
            return true;
    }
    #endregion 

    #region "判断是否属于联通渠道"
    public bool IsUnicomChannel()
    {
        if (PlatformSDKManager.instance.aldeniaSdk.chanelId == "2000000") return true;
        else return false;
    }
    #endregion

    #region  "移动1000000"
    public bool IsYidongChannel() {
        return PlatformSDKManager.instance.scriptDefineSymbol == "Channel_yidong";
    }
    #endregion

    #region "允许大额支付"
    /// <summary>
    /// False only for the two listed channel ids.
    /// </summary>
    public bool isNeedBigCharge() {
        string id = PlatformSDKManager.instance.aldeniaSdk.chanelId;
        if (id == "0002160" || id == "2000000")
            return false;
        else
            return true;
    }
    /// <summary>
    /// Decides whether the small gift shows at position pos. The gift is refused at once if it was
    /// already taken, pos is 0, the switch is off, the count is zero or less, or the player has
    /// spent anything. Otherwise a roll below SmallAmountGiftProbability must hit, and pos must be
    /// in SmallAmountGiftPos. For example, probability 30, roll 12, list {"2","5"} and pos 5 give
    /// true and store 5 in smallGiftPos.
    /// </summary>
    public bool IsShowSmallAmountGift(int pos = 0)
    {
        int chargeMoney = PaymentManagerDemo.instance.paymentSdk.TotalPrice;
        string lastDate = MD5Code.Decode(PlayerPrefs.GetString("loginDay", MD5Code.Encode("-1_0_0")));
        string[] strs = lastDate.Split('_');
        int days = int.Parse(strs[1]);
        bool isDelay = PlayerUtils.GetInt("isGetTianshiGiff", 0) == 1;
        if (isDelay || pos == 0 || isShowSmallAmountGift == false || showSmallAmountGiftCount <= 0 || chargeMoney > 0)
        {
            return false;
        }
        int ss = UnityEngine.Random.Range(0, 100);
        if (ss < SmallAmountGiftProbability)
        {
            if (SmallAmountGiftPos != null)
            {
                foreach (string v in SmallAmountGiftPos)
                {
                    if (int.Parse(v) == pos)
                    {
                        smallGiftPos = pos;
                        Debug.Log("smallGiftPos-------------:"+ smallGiftPos);
                        return true;
                    }
                }
            }
        }
        Debug.Log("last return false");
        return false;
    }
    /// <summary>
    /// Day of the year, 1 to 366, from the date part of datatimes, or 0 when no server time has
    /// arrived.
    /// </summary>
    public int GetTodayCount()
    {
        if (datatimes != "")
        {
            Debug.Log(PlatformSDKManager.instance.aldeniaSdk.datatimes);
            string str = datatimes;
            string[] strings = str.Split(' ');
            string[] mmDD = strings[0].Split('-');
            int year = int.Parse(mmDD[0]);
            int month = int.Parse(mmDD[1]);
            int day = int.Parse(mmDD[2]);
            DateTime dt = new DateTime(year, month, day);
            return dt.DayOfYear;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Turns "HH:mm:ss" into seconds left until midnight. For example, "01:25:32" gives 86400 -
    /// 3600 - 1500 - 32 = 81368. The old timer is cancelled first so repeated calls do not tick
    /// twice a second.
    /// </summary>
    public void StartCountDown(string str)
    {
        Debug.Log("todayTime------------:" + str);
        string[] url = str.Split(':');
        totalSeconds = (24 * 60 * 60 - int.Parse(url[0]) * 60 * 60 - int.Parse(url[1]) * 60 - int.Parse(url[2]));
        Debug.Log("leftSeconds--------:" + totalSeconds);
        CancelInvoke("SetTodayCountDown");
        InvokeRepeating("SetTodayCountDown", 0, 1);
    }

    /// <summary>
    /// Runs every second. It takes one second off, then formats the rest. For example, 81367 gives
    /// 22 hours, 2167 seconds over, 36 minutes and 7 seconds, shown as "22:36:07". At zero it stops
    /// changing the text.
    /// </summary>
    public void SetTodayCountDown()
    {
        if (totalSeconds > 0)
        {
            totalSeconds -= 1;

            int hour = totalSeconds / 3600; //得到小时
            int hMin = totalSeconds % 3600;// 小时最后剩下的秒数
            int minute = hMin / 60;//得到分钟
            int mSecond = hMin % 60;//得到最后的秒数

            string secondStr;
            if (mSecond < 10)
            {
                secondStr = "0" + mSecond;
            }
            else
            {
                secondStr = "" + mSecond;
            }

            string minuteStr;
            if (minute < 10)
                minuteStr = "0" + minute;
            else
                minuteStr = "" + minute;
            todayCountDown = hour + ":" + minuteStr + ":" + secondStr;
        }
    }
    #endregion
    #region 死亡礼包
    /// <summary>
    /// Second field of the server text, or 0 when it is empty.
    /// </summary>
    public int ShowDeadGiftBoxClickTimes()
    {
        if (string.IsNullOrEmpty(DeadGiftBox))
        {
            return 0;
        }
        string[] strings = DeadGiftBox.Split('_');
        return int.Parse(strings[1]);
    }
    /// <summary>
    /// Shown only to players who have not spent and have not taken the gift. With "30_2_3" and
    /// fewer than 3 shows, a roll of 0 to 30 out of 0 to 99 shows it, which is 31 of the 100
    /// outcomes.
    /// </summary>
    public bool IsShowDeadGiftBox(int _showTimes)
    {
        if(PaymentManagerDemo.instance.paymentSdk.TotalPrice>0||PlayerPrefs.GetInt("isGetTianshiGiff",0)==1)
        {
            return false;
        }
        if (string.IsNullOrEmpty(DeadGiftBox))
        {
            return false;
        }
        string[] tempData = DeadGiftBox.Split('_');
        if (int.Parse(tempData[0]) <= 0 || int.Parse(tempData[1]) <= 0)
        {
            return false;
        }
        if (_showTimes < int.Parse(tempData[2]))
        {
            int ss = UnityEngine.Random.Range(0, 100);
            if (ss <= int.Parse(tempData[0]))
            {
                return true;
            }
        }
        return false;
    }
    #endregion

    #region 抽奖显示
    /// <summary>
    /// Null until ReadConfig has found a time line.
    /// </summary>
    public string GetPackageSignTime()
    {
        return mPackageInstancelTime;
    }

    /// <summary>
    /// Reads apk_info.txt from inside the package through a jar:file URL. It stops at the first
    /// line starting with "time", removes backslashes and keeps the piece between the first and
    /// second '='. Any error leaves mPackageInstancelTime unchanged.
    /// </summary>
    private IEnumerator ReadConfig() {
        string url = "jar:file://" + UnityEngine.Application.dataPath + "!/"+ "assets/payment_res/apk_info.txt";
        var www = new WWW(url);
        yield return www;
        if (string.IsNullOrEmpty(www.error)) {
            StreamReader sin = null;
            MemoryStream ms = null;
            try
            {
                ms = new MemoryStream(www.bytes);
                sin = new StreamReader(ms);
                string str = "";
                while ((str = sin.ReadLine()) != null) {
                    if (!string.IsNullOrEmpty(str)) {
                        if (str.StartsWith("time")) {
                            str = str.Replace("\\", "");
                            var i = str.Split('=');
                            if (i.Length > 1) {
                                mPackageInstancelTime = i[1];
                            }
                            break;
                        }
                    }
                }
            }
            catch
            {

            }
            finally
            {
                if (ms != null)
                {
                    ms.Close();
                }
                if (sin != null)
                {
                    sin.Close();
                }
            }
        }
    }

    /// <summary>
    /// In the editor an empty or "1" setting shows the lottery. Otherwise an empty setting shows it
    /// after more than 7 days, "1" always shows it, and any other number hides it. Non-numeric text
    /// throws.
    /// </summary>
    public bool IsShowLottery()
    {
        if (Application.isEditor)
        {
            if (string.IsNullOrEmpty(ShowCjGifts))
            {
                return true;
            }
            if (int.Parse(ShowCjGifts) == 1)
                return true;
        }

        bool ret = GetSignedDay() > 7;
        if (string.IsNullOrEmpty(ShowCjGifts))
        {
            return ret;
        }
        if (int.Parse(ShowCjGifts) == 1)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Whole days since the time from ReadConfig. A missing or unparsable time counts from now and
    /// gives 0.
    /// </summary>
    public int GetSignedDay() //获取签到天数
    {
        DateTime time = DateTime.Now;
        try
        {
            time = DateTime.Parse(GetPackageSignTime());
        }
        catch
        {
            time = DateTime.Now;
        }
        return DateTime.Now.Subtract(time).Days;
    }
    /// <summary>
    /// An empty setting uses the UI for the first 7 days, "1" always uses it, and any other number
    /// never does.
    /// </summary>
    public bool UseValidateUI()
    {
        if (string.IsNullOrEmpty(ShowBtUI))
        {
            return GetSignedDay()< 7 ;
        }
        if (int.Parse(ShowBtUI) == 1)
        {
            return true;
        }
        return false;
    }
    #endregion
    #endregion
}
/// <summary>
/// One competition as parseCompetitionData fills it: end time, id, image and title from a full
/// reply, plus the player's rank and the ranked rows. gid is not set by that parse.
/// </summary>
public class CompetitionData
{
	public string id = "";//活动ID
	public int overTime = 0;
	public string gid = "";//用户组
	public string imgURL = "";
	public string title = "";
	public AldeniaUserInfo mRankInfo;
	public AldeniaUserInfo[] otherRankInfos;
}
