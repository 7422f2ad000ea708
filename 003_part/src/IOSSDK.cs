/*
 * Bridges the game to native iOS code. IOSSDK declares functions linked into the app binary and
 * wraps each one in a static method that only calls through on an iPhone player. Each wrapper
 * keeps the caller's result delegate in one static field per operation. When a result comes back,
 * it arrives at a matching public instance method, which logs it and hands it to the stored
 * delegate. IOSSDKManager is a scene component that forwards its methods one to one to those
 * statics, and in initSDK it copies the user id, channel id and nickname from a JSON string into
 * PlatformSDKManager. The delegates live in statics and are never cleared, so each operation has
 * at most one listener at a time, and the next non-null callback passed in replaces it.
 */
using System.Collections.Generic;
using System.Runtime.InteropServices;
using UnityEngine;

#region IOSSDK

/// <summary>
/// Result signal for the WeChat share, with no payload: success and failure are told apart only by
/// which of the two stored delegates runs.
/// </summary>
public delegate void OnSendWeChatResult();
/// <summary>
/// Receives the raw string a native request reports back; any parsing of that string is left to the
/// receiver.
/// </summary>
public delegate void OnServerCallback(string value);
/// <summary>
/// Sits on a GameObject so its instance methods can receive results. The request side is all static
/// and needs no instance, but the result handlers reach only the delegates kept in the shared
/// static fields.
/// </summary>
public class IOSSDK : MonoBehaviour 
{
	#region UnityAPI

    /// <summary>
    /// "__Internal" binds to symbols linked statically into the app executable, which is how iOS
    /// builds reach native plugin code; elsewhere these would not resolve, which is why every
    /// wrapper below checks the platform first.
    /// </summary>
    [DllImport("__Internal")]
	static extern void _PlatformInit();

    [DllImport("__Internal")]
    static extern bool _GameCenterIsNetWork();

    [DllImport("__Internal")]
    static extern void _GameCenterGetPuzzlePiecesT();
    
    [DllImport("__Internal")]
    static extern void _GameCenterGetLogInitT();
    
    [DllImport("__Internal")]
    static extern void _GameCenterAddRechargeLogT(string score);
    
    [DllImport("__Internal")]
    static extern void _GameCenterAddRankDataT(string score);
    
    [DllImport("__Internal")]
    static extern void _GameCenterGetAddRankT();
    
    [DllImport("__Internal")]
    static extern void _GameCenterGetRateT(string score);
    
    [DllImport("__Internal")]
    static extern void _GameCenterGetPacksListT();
    
    [DllImport("__Internal")]
    static extern void _GameCenterGetPacks(string cdkey);
    
    [DllImport("__Internal")]
    static extern void _GameCenterGetCDKeyT(string cdkey);
    
    [DllImport("__Internal")]
    static extern void _GameCenterGetActionDataT();
    
    [DllImport("__Internal")]
    static extern void _GameCenterMyGoods(string data);
    
    [DllImport("__Internal")]
    static extern void _GameCenterOldRank(string list, string score);
    
    [DllImport("__Internal")]
    static extern void _GameCenterShowKefu();
    
    [DllImport("__Internal")]
    static extern void _GameCenterShowDaijingjuan(string list);
    
    /// <summary>
    /// Besides the network check, this is the only import that returns its answer synchronously;
    /// the others report results later through the instance methods.
    /// </summary>
    [DllImport("__Internal")]
    static extern string _GameCenterGetChannelID();
    
    [DllImport("__Internal")]
    static extern void _GameCenterShareWeChat(string score);
    
    [DllImport("__Internal")]
    static extern void _GameCenterShowBigAd();
    
    [DllImport("__Internal")]
    static extern void _GameCenterShowBannerAd(bool open);
    
    [DllImport("__Internal")]
    static extern void _GameCenterSubmitScoreToGameCenter(string score);
    
    [DllImport("__Internal")]
    static extern void _GameCenterShowIOSGameCenterLeaderboard();
    
    [DllImport("__Internal")]
    static extern void _GameCenterGetPkUserCount();
    
    [DllImport("__Internal")]
    static extern void _GameCenterAddPkScore(string data);
    
    [DllImport("__Internal")]
    static extern void _GameCenterPkBaomin(string type);
    
    [DllImport("__Internal")]
    static extern void _GameCenterGetScoreList(string type);
    
    [DllImport("__Internal")]
    static extern void _GameCenterAddScoreByMc(string data);
    
    [DllImport("__Internal")]
    static extern void _GameCenterGetUserMsg();
    
    [DllImport("__Internal")]
    static extern void _GameCenterUpdateNickname(string nickname);
    
    [DllImport("__Internal")]
    static extern void _GameCenterShowGameCenterAuthenticateView();
    
    [DllImport("__Internal")]
    static extern void _GameCenterGetIOSGameCenterFriends();
    
    /// <summary>
    /// The percent goes across as a native double, and no range check is done on the managed side.
    /// </summary>
    [DllImport("__Internal")]
    static extern void _GameCenterSubmitAchievementToGameCenter(string identify, double percent);

	/// <summary>
	/// The callback is stored before the native init starts, which matters if the native side
	/// answers during the call itself. The same delegate receives both requestLoginFinished and
	/// requestLoginFailed, so it must tell success from failure by the string alone.
	/// </summary>
	public static void InitGameCenter(OnServerCallback callback = null)
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // A null callback leaves any earlier one in place, so passing null reuses the last
            // listener rather than silencing it; the same rule holds in every wrapper below.
            if (null != callback) onInitGameCenterCallback = callback;
            
			_PlatformInit();
        }
    }
    
    /// <summary>
    /// Off iOS, for example in the editor, this reports no network instead of probing anything.
    /// </summary>
    public static bool IsNetWork()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _GameCenterIsNetWork();
        }
        return false;
    }
    
    /// <summary>
    /// Same pattern as each request below: register the listener, then fire the native call. On
    /// other platforms nothing happens at all and no callback ever runs.
    /// </summary>
    public static void GetPuzzlePiecesT(OnServerCallback callback = null)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (null != callback) onGetPuzzlePieceCallback = callback;
            
            _GameCenterGetPuzzlePiecesT();
        }
    }
    
    public static void GetLogInitT(OnServerCallback callback = null)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (null != callback) onGetLogInitCallback = callback;
            
            _GameCenterGetLogInitT();
        }
    }
    
    /// <summary>
    /// Unlike most wrappers, the callback comes first and has no default, yet a null is still
    /// accepted and keeps the previous listener.
    /// </summary>
    public static void AddRechargeLogT(OnServerCallback callback, string score)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (null != callback) onAddRechargeLogCallback = callback;
            
            _GameCenterAddRechargeLogT(score);
        }
    }
    
    public static void AddRankDataT(string Score,OnServerCallback callback = null)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (null != callback) onAddRankCallback = callback;
            
            _GameCenterAddRankDataT(Score);
        }
    }
    
    /// <summary>
    /// Registers onRankDataCallback, which requestGetRankFinished delivers. AddRankDataT uses a
    /// separate field, so an add and a read of rank data each report to their own listener.
    /// </summary>
    public static void GetAddRankT(OnServerCallback callback = null)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (null != callback) onRankDataCallback = callback;
            
            _GameCenterGetAddRankT();
        }
    }
    
    public static void GetRateT(string score,OnServerCallback callback = null)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (null != callback) onGetRateCallback = callback;
            
            _GameCenterGetRateT(score);
        }
    }

    public static void GetPacksListT(OnServerCallback callback)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
           if (null != callback) onGetPackListCallback = callback;
            
            _GameCenterGetPacksListT();
        }
    }
    
    /// <summary>
    /// GetPacks and GetPacksListT have separate listeners, onGetPacksCallback and
    /// onGetPackListCallback, which are reached through requestGetPacksFinished and
    /// requestGetPacksListFinished.
    /// </summary>
    public static void GetPacks(string cdkey,OnServerCallback callback= null)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (null != callback) onGetPacksCallback = callback;
            
            _GameCenterGetPacks(cdkey);
        }
    }
    
    public static void GetCDKey(string cdkey, OnServerCallback callback = null)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (null != callback) onGetCDKeyCallback = callback;
            
            _GameCenterGetCDKeyT(cdkey);
        }
    }

    public static void GetActionDataT(OnServerCallback callback = null)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (null != callback) onGetActionDataCallback = callback;
            
            _GameCenterGetActionDataT();
        }
    }
    
    public static void MyGoods(string data, OnServerCallback callback = null)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (null != callback) onMyGoodsCallback = callback;
            
            _GameCenterMyGoods(data);
        }
    }
    
    /// <summary>
    /// Fire-and-forget: this and the other calls that take no callback have no result path in this
    /// class.
    /// </summary>
    public static void OldRank(string list, string score)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenterOldRank(list, score);
        }
    }
    
    public static void ShowKefu()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenterShowKefu();
        }
    }
    
    public static void ShowDaijingjuan(string list)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenterShowDaijingjuan(list);
        }
    }
    
    /// <summary>
    /// Off iOS a fixed channel string is returned, so callers always get a non-empty value; on
    /// device the value comes straight from native code.
    /// </summary>
    public static string GetChannelID()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            return _GameCenterGetChannelID();
        }
        return "8000000";
    }

    /// <summary>
    /// The log runs before the platform check, so it appears on every platform even though the
    /// share only happens on iOS. The success and failure delegates are stored independently, and
    /// passing null for one keeps whatever was stored for it before.
    /// </summary>
    public static void ShareWeChat(string score, OnSendWeChatResult successBack, OnSendWeChatResult failBack)
    {
        Debug.Log("ShareWeChat__IOSSDK");
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            if (null != successBack) onSendWeChatSuccess = successBack;
            if (null != failBack) onSendWeChatFail = failBack;
            
            _GameCenterShareWeChat(score);
        }
    }
    
    public static void ShowBigAd()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenterShowBigAd();
        }
    }
    
    public static void ShowBannerAd(bool open)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
           _GameCenterShowBannerAd(open);
        }
    }
    
    public static void SubmitScoreToGameCenter(string score)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenterSubmitScoreToGameCenter(score);
        }
    }

    public static void ShowIOSGameCenterLeaderboard()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenterShowIOSGameCenterLeaderboard();
        }
    }
    
    /// <summary>
    /// IOSSDKManager.GetPkUserCount calls this by its lowercase-p name, so a rename must update
    /// that caller too.
    /// </summary>
    public static void GetpkUserCount(OnServerCallback callback = null)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
           if (null != callback) onGetPkUserCountCallback = callback;
           
           _GameCenterGetPkUserCount();
        }
    }
    
    public static void AddPkScore(string data, OnServerCallback callback = null)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
           if (null != callback) onAddPkScoreCallback = callback;
           
           _GameCenterAddPkScore(data);
        }
    }
    
    public static void PkBaomin(string type, OnServerCallback callback = null)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
           if (null != callback) onPkBaominCallback = callback;
           
           _GameCenterPkBaomin(type);
        }
    }
    
    public static void GetScoreList(string type, OnServerCallback callback = null)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
           if (null != callback) onGetScoreListCallback = callback;
           
           _GameCenterGetScoreList(type);
        }
    }
    
    public static void AddScoreByMc(string data, OnServerCallback callback = null)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
           if (null != callback) onAddScoreByMcCallback = callback;
           
           _GameCenterAddScoreByMc(data);
        }
    }
    
    /// <summary>
    /// GetUserMsg, UpdateNickname and GetIOSGameCenterFriends have no default for the callback, but
    /// a null one is tolerated as elsewhere and keeps the old listener.
    /// </summary>
    public static void GetUserMsg(OnServerCallback callback)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
           if (null != callback) onGetUserMsgCallback = callback;
           
           _GameCenterGetUserMsg();
        }
    }
    
    public static void UpdateNickname(string nickname, OnServerCallback callback)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
           if (null != callback) onUpdateNicknameCallback = callback;
           
           _GameCenterUpdateNickname(nickname);
        }
    }
    
    public static void ShowGameCenterAuthenticateView()
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenterShowGameCenterAuthenticateView();
        }
    }
    
    public static void GetIOSGameCenterFriends(OnServerCallback callback)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
           if (null != callback) onGetGameCenterFriendsCallback = callback;
           
           _GameCenterGetIOSGameCenterFriends();
        }
    }
    
    public static void SubmitAchievementToGameCenter(string identify, double percent)
    {
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            _GameCenterSubmitAchievementToGameCenter(identify, percent);
        }
    }
    #endregion
    
    #region IOSAPI
    
    /// <summary>
    /// One slot per operation, shared by all callers: a second request made before the first
    /// answers replaces the listener, so both answers go to the newer callback. Slots are never
    /// reset after use, so every later answer for that operation also reaches the stored delegate.
    /// </summary>
    private static OnServerCallback onInitGameCenterCallback;
    private static OnServerCallback onGetPuzzlePieceCallback;
    private static OnServerCallback onGetLogInitCallback;
    private static OnServerCallback onAddRechargeLogCallback;
    private static OnServerCallback onAddRankCallback;
    private static OnServerCallback onRankDataCallback;
    private static OnServerCallback onGetRateCallback;
    private static OnServerCallback onGetPackListCallback;
    private static OnServerCallback onGetPacksCallback;
    private static OnServerCallback onGetCDKeyCallback;
    private static OnServerCallback onGetActionDataCallback;
    private static OnServerCallback onMyGoodsCallback;
    /// <summary>
    /// Both WeChat slots are invoked with no argument, by sendWeChatFriendSuccess and
    /// sendWeChatFriendFail.
    /// </summary>
    private static OnSendWeChatResult onSendWeChatSuccess;
    private static OnSendWeChatResult onSendWeChatFail;
    private static OnServerCallback onGetPkUserCountCallback;
    private static OnServerCallback onAddPkScoreCallback;
    private static OnServerCallback onPkBaominCallback;
    private static OnServerCallback onGetScoreListCallback;
    private static OnServerCallback onAddScoreByMcCallback;
    private static OnServerCallback onGetUserMsgCallback;
    private static OnServerCallback onUpdateNicknameCallback;
    private static OnServerCallback onGetGameCenterFriendsCallback;
    #endregion
    
    /// <summary>
    /// Set in Awake; if several IOSSDK components exist, the last one to wake overwrites it.
    /// Nothing in this class reads it.
    /// </summary>
    public static IOSSDK instance;

    void Awake() {
        instance = this;
    }
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Each result handler logs the raw value and passes it on unchanged to its matching static
	/// slot; when the slot is empty the value is only logged. These are public, non-static and take
	/// one string, the shape Unity's SendMessage-style delivery calls by method name, so renaming a
	/// handler breaks any sender using the old name.
	/// </summary>
	public void requestLoginFinished(string returnValue)
	{
        Debug.Log("requestLoginFinished returnValue----->" + returnValue);
        
        if (null != onInitGameCenterCallback) onInitGameCenterCallback(returnValue);
	}
	
	/// <summary>
	/// Failure reports to the same slot as success with no flag added, so the listener sees both as
	/// a plain string.
	/// </summary>
	public void requestLoginFailed(string returnValue)
	{
        Debug.Log ("requestLoginFailed returnValue----->" + returnValue);
        
        if (null != onInitGameCenterCallback) onInitGameCenterCallback(returnValue);
	}
    
    public void requestPuzzlePiecesFinished(string returnValue)
    {
        Debug.Log ("requestPuzzlePiecesFinished returnValue----->" + returnValue);
        
        if (null != onGetPuzzlePieceCallback) onGetPuzzlePieceCallback(returnValue);
    }
    
    public void requestLogInitFinished(string returnValue)
    {
        Debug.Log ("requestLogInitFinished returnValue----->" + returnValue);
        
        if (null != onGetLogInitCallback) onGetLogInitCallback(returnValue);
    }
    
    public void requestRechargeLogFinished(string returnValue)
    {
        Debug.Log ("requestRechargeLogFinished returnValue----->" + returnValue);
        
        if (null != onAddRechargeLogCallback) onAddRechargeLogCallback(returnValue);
    }
    
    /// <summary>
    /// Delivers to onAddRankCallback, the slot AddRankDataT sets; requestGetRankFinished below
    /// serves the read side.
    /// </summary>
    public void requestAddRankFinished(string returnValue)
    {
        Debug.Log ("requestGetRankFinished returnValue----->" + returnValue);
        
        if (null != onAddRankCallback) onAddRankCallback(returnValue);
    }
    
    public void requestGetRankFinished(string returnValue)
    {
        Debug.Log ("requestGetRankFinished returnValue----->" + returnValue);
        
        if (null != onRankDataCallback) onRankDataCallback(returnValue);
    }
    
    public void requestGetRateFinished(string returnValue)
    {
        Debug.Log ("requestGetRateFinished returnValue----->" + returnValue);
        
        if (null != onGetRateCallback) onGetRateCallback(returnValue);
    }
    
    public void requestGetPacksListFinished(string returnValue)
    {
        Debug.Log ("requestGetPacksListFinished returnValue----->" + returnValue);
        if (null != onGetPackListCallback) onGetPackListCallback(returnValue);
    }
    
    /// <summary>
    /// Pairs with GetPacks and its onGetPacksCallback slot, not with GetPacksListT.
    /// </summary>
    public void requestGetPacksFinished(string returnValue)
    {
        Debug.Log ("requestGetPacksListFinished returnValue----->" + returnValue);
        
        if (null != onGetPacksCallback) onGetPacksCallback(returnValue);
    }
    
    public void requestGetCDKeyFinished(string returnValue)
    {
        Debug.Log ("requestGetCDKeyFinished returnValue----->" + returnValue);
        
        if (null != onGetCDKeyCallback) onGetCDKeyCallback(returnValue);
    }
    
    public void requestGetActionDataFinished(string returnValue)
    {
        Debug.Log ("requestGetActionDataFinished returnValue----->" + returnValue);
        
        if (null != onGetActionDataCallback) onGetActionDataCallback(returnValue);
    }
    
    public void requestMyGoodsDataFinished(string returnValue)
    {
        Debug.Log ("requestMyGoodsDataFinished returnValue----->" + returnValue);
        
        if (null != onMyGoodsCallback) onMyGoodsCallback(returnValue);
    }
    
    public void requestGetPkUserCountFinished(string returnValue)
    {
        Debug.Log ("requestGetPkUserCountFinished returnValue----->" + returnValue);
        
        if (null != onGetPkUserCountCallback) onGetPkUserCountCallback(returnValue);
    }
    
    public void requestAddPkScoreFinished(string returnValue)
    {
        Debug.Log ("requestAddPkScoreFinished returnValue----->" + returnValue);
        
        if (null != onAddPkScoreCallback) onAddPkScoreCallback(returnValue);
    }
    
    public void requestBaominFinished(string returnValue)
    {
        Debug.Log ("requestBaominFinished returnValue----->" + returnValue);
        
        if (null != onPkBaominCallback) onPkBaominCallback(returnValue);
    }
    
    public void requestGetScoreListFinished(string returnValue)
    {
        Debug.Log ("requestGetScoreListFinished returnValue----->" + returnValue);
        
        if (null != onGetScoreListCallback) onGetScoreListCallback(returnValue);
    }
    
    public void requestAddScoreByMcFinished(string returnValue)
    {
        Debug.Log ("requestAddScoreByMcFinished returnValue----->" + returnValue);
        
        if (null != onAddScoreByMcCallback) onAddScoreByMcCallback(returnValue);
    }
    
    public void requestGetUserMsgFinished(string returnValue)
    {
        Debug.Log ("requestGetUserMsgFinished returnValue----->" + returnValue);
        
        if (null != onGetUserMsgCallback) onGetUserMsgCallback(returnValue);
    }
    
    public void requestUpdateNicknameFinished(string returnValue)
    {
        Debug.Log ("requestUpdateNicknameFinished returnValue----->" + returnValue);
        
        if (null != onUpdateNicknameCallback) onUpdateNicknameCallback(returnValue);
    }
    
    public void requestGetGameCenterFriendsFinished(string returnValue)
    {
        Debug.Log ("requestGetGameCenterFriendsFinished returnValue----->" + returnValue);
        
        if (null != onGetGameCenterFriendsCallback) onGetGameCenterFriendsCallback(returnValue);
    }
    
    /// <summary>
    /// No payload reaches the listener; which of the two methods runs is the whole result.
    /// </summary>
    public void sendWeChatFriendSuccess()
    {
        Debug.Log ("sendWeChatSuccess");
        if (null != onSendWeChatSuccess) onSendWeChatSuccess();
    }
    
    public void sendWeChatFriendFail()
    {
        Debug.Log ("sendWeChatSFail");
        if (null != onSendWeChatFail) onSendWeChatFail();
    }
    
	/// <summary>
	/// Only logs: no stored listener is called, so a request that ends here never reaches its
	/// caller, and its callback stays registered.
	/// </summary>
	public void requestFailed(string error)
	{
		Debug.Log ("error----->" + error);
	}
}
#endregion

#region IOSSDKManager
#pragma warning disable 0162
/// <summary>
/// Component facade over IOSSDK. Apart from initSDK and the extra log in ShareWeChat, each method
/// forwards directly to an IOSSDK static, so the platform checks and listener storage all happen
/// there.
/// </summary>
public class IOSSDKManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Awake, so it stays null until this component has woken, and calls through it
	/// before then throw.
	/// </summary>
	public static IOSSDKManager instance;
    
    void Awake() {
        instance = this;
    }
    
    /// <summary>
    /// An empty string means no user data came back, and init is handed to
    /// PlatformSDKManager.initGameCenterSDK; any other string is read as a JSON object. data must
    /// not be null, since Length is read before any check.
    /// </summary>
    public void initSDK (string data)
    {
		Debug.Log ("IOSSDK_Init_Success."+data);

        if (data.Length == 0)
		{
                        PlatformSDKManager.instance.initGameCenterSDK();
		}
		else 
		{
			// If the text is not a JSON object, the as-cast yields null and the next line throws.
			// uid, channel_id and nickname must all be present, because the dictionary indexer
			// throws on a missing key.
			Dictionary<string, object> dic = MiniJSON.Json.Deserialize(data) as Dictionary<string, object>;
			Debug.Log("json[uid]" + dic["uid"] + ", json[channel_id]" + dic["channel_id"]);
			
			// Appending "" turns the boxed value into a string, so a JSON number 42 becomes "42"
			// and a JSON null becomes an empty string instead of throwing.
			PlatformSDKManager.instance.aldeniaSdk.chanelId = dic["channel_id"] + "";
			PlatformSDKManager.instance.aldeniaSdk.uid = dic["uid"] + "";
			
			//增加昵称
			PlatformSDKManager.instance.aldeniaSdk.nickName = dic["nickname"] + "";
		}
	}

    /// <summary>
    /// False on every non-iOS platform, because IOSSDK.IsNetWork does not ask the device there.
    /// </summary>
    public bool isHaveNetWork()
    {
        return IOSSDK.IsNetWork ();
    }
    
    /// <summary>
    /// On iOS this is the native channel id; elsewhere it is IOSSDK's fixed fallback string.
    /// </summary>
    public string GetChannelID()
    {
        return IOSSDK.GetChannelID ();
    }

    /// <summary>
    /// Callbacks passed through these forwarders go into IOSSDK's shared static slots, so they
    /// replace whatever any other caller registered for the same operation.
    /// </summary>
    public void GetPuzzlePieces(OnServerCallback callback) {
        IOSSDK.GetPuzzlePiecesT (callback);
    }
    
    public void GetLogInit(OnServerCallback callback) {
        IOSSDK.GetLogInitT (callback);
    }
    
    public void AddRechargeLog(OnServerCallback callback, string score) {
        IOSSDK.AddRechargeLogT (callback,score);
    }
    
    public void AddRankData(string Score,OnServerCallback callback) {
        IOSSDK.AddRankDataT(Score,callback);
    }
    
    /// <summary>
    /// Reads rank data through GetAddRankT, whose answer arrives at requestGetRankFinished.
    /// </summary>
    public void GetRankData(OnServerCallback callback) {
        IOSSDK.GetAddRankT (callback);
    }
    
    public void GetRate(string score,OnServerCallback callback) {
        IOSSDK.GetRateT(score,callback);
    }

    public void GetPacksList(OnServerCallback callback)
    {
        IOSSDK.GetPacksListT(callback);
    }
    
    public void GetPacks(string cdkey, OnServerCallback callback)
    {
        IOSSDK.GetPacks (cdkey, callback);
    }
    
    public void GetCDKey(string cdkey, OnServerCallback callback)
    {
        IOSSDK.GetCDKey (cdkey, callback);
    }
    
    public void GetActionData(OnServerCallback callback)
    {
        IOSSDK.GetActionDataT(callback);
    }
    
    public void MyGoods(string data, OnServerCallback callback)
    {
        IOSSDK.MyGoods (data, callback);
    }
    
    public void ShowOldRank(string list, string score) {
        IOSSDK.OldRank(list, score);
    }
    
    public void ShowKefu() {
        IOSSDK.ShowKefu();
    }
    
    public void ShowDaijingjuan(string list) {
        IOSSDK.ShowDaijingjuan(list);
    }
    
    /// <summary>
    /// Logs its own marker before IOSSDK logs another, so one share call produces both lines; the
    /// two delegates are stored as IOSSDK.ShareWeChat describes.
    /// </summary>
    public void ShareWeChat(string score, OnSendWeChatResult successBack, OnSendWeChatResult failBack) {
        Debug.Log("ShareWeChat__IOSSDKMANAGER");
        IOSSDK.ShareWeChat(score, successBack, failBack);
    }
    
    public void ShowBigAd() {
        IOSSDK.ShowBigAd();
    }
    
    public void ShowBannerAd(bool open) {
        IOSSDK.ShowBannerAd(open);
    }
    
    public void SubmitScoreToGameCenter(string score) {
        IOSSDK.SubmitScoreToGameCenter(score);
    }
    
    public void ShowIOSGameCenterLeaderboard() {
        IOSSDK.ShowIOSGameCenterLeaderboard();
    }
    
    /// <summary>
    /// Calls the lowercase-p IOSSDK.GetpkUserCount; the listener ends up in
    /// onGetPkUserCountCallback.
    /// </summary>
    public void GetPkUserCount(OnServerCallback callback)
    {
        IOSSDK.GetpkUserCount(callback);
    }
    
    public void AddPkScore(string data, OnServerCallback callback)
    {
        IOSSDK.AddPkScore(data, callback);
    }
    
    public void PkBaomin(string type, OnServerCallback callback)
    {
        IOSSDK.PkBaomin(type, callback);
    }
    
    public void GetScoreList(string type, OnServerCallback callback)
    {
        IOSSDK.GetScoreList(type, callback);
    }
    
    public void AddScoreByMc(string data, OnServerCallback callback)
    {
        IOSSDK.AddScoreByMc(data, callback);
    }
    
    public void GetUserMsg(OnServerCallback callback)
    {
        IOSSDK.GetUserMsg(callback);
    }
    
    public void UpdateNickname(string nickname, OnServerCallback callback)
    {
        IOSSDK.UpdateNickname(nickname, callback);
    }
    
    public void ShowGameCenterAuthenticateView()
    {
        IOSSDK.ShowGameCenterAuthenticateView();
    }
    
    public void GetIOSGameCenterFriends(OnServerCallback callback)
    {
        IOSSDK.GetIOSGameCenterFriends(callback);
    }
    
    /// <summary>
    /// percent is passed unchanged down to the native double parameter, and nothing here limits its
    /// range.
    /// </summary>
    public void SubmitAchievementToGameCenter(string identify, double percent)
    {
        IOSSDK.SubmitAchievementToGameCenter(identify, percent);
    }
}
#endregion
