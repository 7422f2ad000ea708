/*
 * Connects the game to a native Android payment, recording and ad library through static calls on
 * Java classes, and keeps a record of spending in PlayerPrefs. An init method (initPaymentSDK,
 * initSDK or initPlayRec) creates mJavaClass and passes it the current Unity activity, and many
 * other methods call through that handle, so it must be set first. A purchase enters through
 * startPayment or StartLargePayment. These store callbackFunc and curChargeindex, may show a
 * confirmation dialog, and then StartPaymentAfterConfirm calls doCharge. Results arrive through
 * handleResult or onCancel, which add the charge price to the persistent totals on success and
 * pass the code to the stored callback.
 */
using UnityEngine;
using LitJson;

public class PaymentSDK : MonoBehaviour {
    //--------------隧道
    private AndroidJavaClass mJavaClass = null;    //隧道com.aldenia.PaymentSdkV2.PaymentJoy
    /// <summary>
    /// Only getIsCMUser sets this, from the native side, and isLiantongCard reads it, so call
    /// getIsCMUser before that check.
    /// </summary>
    public bool isCM = false;
    public bool _isHaveInternet = false;
    /// <summary>
    /// Threshold that checkLimit compares with TotalPrice. getLimitPrice replaces this default with
    /// the native value, and getFreeVersion forces it to zero.
    /// </summary>
    public int limitPrice = 30;
    public bool isFreeVersion = false;

    /// <summary>
    /// Default help text, replaced by the native string when GetHelpStr runs.
    /// </summary>
    public string helpStr = "1.上下左右滑动屏幕主角会上跳、下\n钻、左闪、右躲，使用此操作躲避路\n上障碍物。\n\n2.路面上的飞行器、吸铁石、虎符为\n辅助道具，吃到后会有特殊效果\n。\n\n3.每撞到障碍物会损失一点血量，血\n量为零时，主角死亡。";

    /// <summary>
    /// Prices for charge indexes 15 through 33 in order, read by GetChargePriceInAni as
    /// chargePrice[index - 15]. The 19 entries cover exactly that range.
    /// </summary>
    private int[] chargePrice = { 2, 5, 6, 10, 30, 2, 12, 5, 3, 5, 8, 2, 3, 5, 30, 12, 12, 15, 30 };
    /// <summary>
    /// Index of the current purchase. It is -1 until startPayment or StartLargePayment sets it, and
    /// handleResult, doCharge and payByAliPay all read it.
    /// </summary>
    public int curChargeindex = -1;
    private bool isCanClickBtn = true;

    public delegate void CallBackFunc(int result);

    /// <summary>
    /// One callback slot shared by every purchase, so each new purchase overwrites it.
    /// handleResult, onCancel and StartPaymentAfterConfirm invoke it with a result code.
    /// </summary>
    public CallBackFunc callbackFunc;
  
    #region 获取help和about
    public void GetHelpStr()//获取帮助
    {
        Debug.Log("GetHelpStr");
        // Calls the native class without a null check, so an init method must have run first.
        helpStr = mJavaClass.CallStatic<string>("gethelpstr");
        Debug.Log("helpStr:" + helpStr);
    }
    public string GetAboutStr()//获取关于
    {
        Debug.Log("GetAboutStr");

        return mJavaClass.CallStatic<string>("getaboutstr");
    }

    #endregion
    public void initQQad()
    {
        // The ad calls run only on Android builds whose scriptDefineSymbol is Channel_QGame, and
        // do nothing anywhere else.
        if (Application.platform == RuntimePlatform.Android && PlatformSDKManager.instance.scriptDefineSymbol == "Channel_QGame")
        {
            // Each native call gets the activity from UnityPlayer.currentActivity, and the using
            // blocks release both Java references once the call returns.
            using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject currentActivity = jcls.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                Debug.Log("initQQad");
                mJavaClass.CallStatic("initQQad", currentActivity);
               
            }
        }
    }

    public void StartViewAd()
    {
        if (Application.platform == RuntimePlatform.Android && PlatformSDKManager.instance.scriptDefineSymbol == "Channel_QGame")
        {
            using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject currentActivity = jcls.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                Debug.Log("StartViewAd");
                mJavaClass.CallStatic("StartView", currentActivity);
            }
        }
    }

    public void hideBannerAd()
    {
        if (Application.platform == RuntimePlatform.Android && PlatformSDKManager.instance.scriptDefineSymbol == "Channel_QGame")
        {
            using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject currentActivity = jcls.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                Debug.Log("hideBannerAd");
                mJavaClass.CallStatic("hidebanner", currentActivity);
            }
        }
    }

    public void showPauseAd()
    {
        if (Application.platform == RuntimePlatform.Android && PlatformSDKManager.instance.scriptDefineSymbol == "Channel_QGame")
        {
            using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject currentActivity = jcls.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                Debug.Log("showPauseAd");
                mJavaClass.CallStatic("showSpotView", currentActivity);
            }
        }
    }

    public void adExit()
    {
        if (Application.platform == RuntimePlatform.Android && PlatformSDKManager.instance.scriptDefineSymbol == "Channel_QGame")
        {
            using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (AndroidJavaObject currentActivity = jcls.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                Debug.Log("adExit");
                mJavaClass.CallStatic("StopView", currentActivity);
            }
        }
    }

    private int GetChargePriceInAni(int chargeIndex)
    {
        // Maps charge indexes to prices by fixed rules rather than item data. Indexes 15 to 33
        // come from chargePrice, so 20 gives chargePrice[5] = 2. Index 51 gives 50, 52 gives 100,
        // and any other index above 33 gives 0.
        if (chargeIndex <= 33)
            return chargePrice[chargeIndex - 15];
        else if (chargeIndex == 51)
            return 50;
        else if (chargeIndex == 52)
            return 100;
        else
            return 0;
    }

    private int GetChargePrice(int chargeID)
    {
        // Uses the item price from PaymentManagerDemo, rounded down, so a price of 5.9 counts as 5
        // in the totals.
        ChargeItem _chargeItem = PaymentManagerDemo.instance.getChargeItem(chargeID);

        return Mathf.FloorToInt(_chargeItem.price);
    }

    public void getLimitPrice()
    {
        using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject currentActivity = jcls.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            // The native price arrives as a string and int.Parse converts it. The free-version
            // override runs after parsing, so it wins over the native value.
            string price = mJavaClass.CallStatic<string>("getprice");
            limitPrice = int.Parse(price);
            Debug.Log("limitPrice:" + limitPrice);
            //测试版本，免费版
            if (isFreeVersion)
                limitPrice = 0;

        }
    }

    public void getFreeVersion()
    { 
        limitPrice = 0;
        isFreeVersion = true;
    }

    private bool checkLimit()
    {
        // Returns true only once. The first time TotalPrice reaches limitPrice while the stored
        // isLimit is 0, it sets isLimit to 1 so later calls return false. With limitPrice 30 and
        // TotalPrice 30, the first call gives true and the next gives false.
        if (TotalPrice >= limitPrice)
        {
            if (isLimit == 0)
            {
                isLimit = 1;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Each read and write goes straight to PlayerPrefs under the key isLimit, default 0, so the
    /// flag survives restarts.
    /// </summary>
    public int isLimit
    {
        set { PlayerPrefs.SetInt("isLimit", value); }
        get { return PlayerPrefs.GetInt("isLimit", 0); }
    }

    /// <summary>
    /// Running total of payments, kept in PlayerPrefs and increased by handleResult on each
    /// success.
    /// </summary>
    public int TotalPrice
    {
        set { PlayerPrefs.SetInt("totalPay", value); }
        get { return PlayerPrefs.GetInt("totalPay", 0); }
    }

    /// <summary>
    /// Works like TotalPrice under the dayCharge key, and handleResult adds the same amount to
    /// both.
    /// </summary>
    public int DayCharge
    {
        set { PlayerPrefs.SetInt("dayCharge", value); }
        get { return PlayerPrefs.GetInt("dayCharge", 0); }
    }

    public void initPaymentSDK()
    {
        Debug.Log("initPaymentSDK3");

        //添加清除缓存的调用
        if (PlayerPrefs.GetInt("initCacheData", 0) == 0)
        {
            // Setting the initCacheData flag first makes the Unity cache clear happen only on the
            // first run of this method.
            PlayerPrefs.SetInt("initCacheData", 1);
            Caching.CleanCache();
        }


        Debug.Log("initPaymentSDK4");


        // Only the Windows editor returns here, so the native class is created on every other
        // platform.
        if (Application.platform == RuntimePlatform.WindowsEditor)
            return;
        #region 隧道初始化

        mJavaClass = new AndroidJavaClass("com.aldenia.PaymentSdkV2.PaymentJoy");

        using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject currentActivity = jcls.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            Debug.Log("initPaymentSDK5");
            // Passing the activity to onCreate is the step that makes mJavaClass usable for the
            // other methods.
            mJavaClass.CallStatic("onCreate", currentActivity);
            Debug.Log("initPaymentSDK6");
        }

        #endregion
    }

    public void initSDK()
    {
        Debug.Log("PaymentSDK____________________________________initSDK");

        if (Application.platform == RuntimePlatform.WindowsEditor)
            return;

        #region 隧道初始化

        // Same setup as initPaymentSDK, without the cache step, but calls the native initSdk
        // instead of onCreate.
        mJavaClass = new AndroidJavaClass("com.aldenia.PaymentSdkV2.PaymentJoy");

        using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject currentActivity = jcls.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            Debug.Log("paymentSDK____________1"); 
            mJavaClass.CallStatic("initSdk", currentActivity);
            Debug.Log("paymentSDK____________2");
        }

        #endregion
    }

    public void initPlayRec()
    {

        Debug.Log("InitPlayRec-----------------------------1");
        if (Application.platform == RuntimePlatform.WindowsEditor)
            return;

        #region 隧道初始化

        // Also assigns mJavaClass, so recording can be set up without initPaymentSDK running
        // first.
        mJavaClass = new AndroidJavaClass("com.aldenia.PaymentSdkV2.PaymentJoy");

        using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject currentActivity = jcls.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            Debug.Log("InitPlayRec--------------2");
            mJavaClass.CallStatic("initPlayRec", currentActivity);
            Debug.Log("InitPlayRec--------------3");

        }

        #endregion

    }


    public void startPlayRes()
    {
        // The recording calls do nothing until mJavaClass is assigned, instead of failing.
        if (mJavaClass != null)
        {
            Debug.Log("startPlayRes1");
            mJavaClass.CallStatic("startPlayRec");
            Debug.Log("startPlayRes2");
        }
    }

    public void stopPlayRec()
    {
        if (mJavaClass != null)
        {
            Debug.Log("stopPlayRec1");
            mJavaClass.CallStatic("stopPlayRec");
            Debug.Log("stopPlayRec2");
        }
    }

    public void savePlayRec()
    {
        if (mJavaClass != null)
        {
            Debug.Log("savePlayRec1");
            mJavaClass.CallStatic("savePlayRec");
            Debug.Log("savePlayRec2");
        }
    }

    public void showPlayRec()
    {
        Debug.Log("showPlayRec");

        if (mJavaClass != null)
        {
            Debug.Log("showPlayRec1");
            mJavaClass.CallStatic("showPlayRec");
            Debug.Log("showPlayRec2");
        }
    }

    public void getIsCMUser()
    {
        // Calls the native class without a null check, so an init method must have run first.
        isCM = mJavaClass.CallStatic<bool>("isCMuser");
    }

    public bool isHaveInternet
    {
        get
        {
            // In the editor a connection is always reported, so payment flows can be tested
            // without a device.
            if (Application.platform == RuntimePlatform.WindowsEditor)
                return true;
            // These nested try/finally blocks do what the using statements elsewhere do: both Java
            // references are disposed even if the native call throws.
            AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            try
            {
                
                AndroidJavaObject currentActivity = jcls.GetStatic<AndroidJavaObject>("currentActivity");
                try
                {
                    return mJavaClass.CallStatic<bool>("IsHaveInternet", currentActivity);
                }
                finally
                {
                    if (currentActivity != null)
                    {
                        ((System.IDisposable)currentActivity).Dispose();
                    }
                }
            }
            finally
            {
                if (jcls != null)
                {
                    ((System.IDisposable)jcls).Dispose();
                }
            }
            
        }

    }

    public void onPause()
    {
        #region 隧道初始化

        // Creates mJavaClass again on each call, so pausing works even before initialization.
        mJavaClass = new AndroidJavaClass("com.aldenia.PaymentSdkV2.PaymentJoy");
        using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject currentActivity = jcls.GetStatic<AndroidJavaObject>("currentActivity"))
        {
           
            mJavaClass.CallStatic("pause", currentActivity);
        }
        #endregion
    }

    public void startPayment(int _chargeIndex, CallBackFunc _calbackFunc)
    {
        // If a purchase is already running, this call returns at once, so the new callback is
        // never stored or invoked.
        if (PaymentManagerDemo.instance.isPaying)
        {
            return;
        }
        PaymentManagerDemo.instance.buyType = BuyType.None;

        callbackFunc = _calbackFunc;
        curChargeindex = _chargeIndex;

        Debug.Log("chargeID ------------------------"+_chargeIndex);

        // Charge 29 is refused when every role is already unlocked. The player sees an alert and
        // any pending discount text is cleared.
        if (_chargeIndex == 29)
        {
            if (RoleManager.self.IsUnLockAll() == true)
            {
                if (PlatformSDKManager.instance.aldeniaSdk.discountStr != "")
                    PlatformSDKManager.instance.aldeniaSdk.discountStr = "";
                UIManager.self.showAlertTip("您已拥有所有角色", 3.3f);
                PlatformSDKManager.instance.aldeniaSdk.discountStr = "";
                return;
            }
        }

        // On the anniversary screen, charges 30 and 31 are refused when role 10 or 11, in that
        // order, is already owned. chargeUI is reset so the next purchase is not treated as coming
        // from that screen.
        if (PaymentManagerDemo.instance.chargeUI == UITag.SecondAnniversaryUITag)
        {
            string str;
            if (_chargeIndex == 30)
            {
                if (RoleManager.self.IsRoleUnlock(10))
                {
                    str = "已拥有吉祥熊大";
                    UIManager.self.showAlertTip(str, 3.3f);
                    PlatformSDKManager.instance.aldeniaSdk.discountStr = "";
                    PaymentManagerDemo.instance.chargeUI = UITag.None;
                    return;
                }
            }
            if (_chargeIndex == 31)
            {
                if (RoleManager.self.IsRoleUnlock(11))
                {
                    str = "已拥有如意熊二";
                    UIManager.self.showAlertTip(str, 3.3f);
                    PlatformSDKManager.instance.aldeniaSdk.discountStr = "";
                    PaymentManagerDemo.instance.chargeUI = UITag.None;
                    return;
                }
            }
        }

        // isPaying is set only after the refusal checks, so a refused purchase does not mark a
        // payment as running.
        PaymentManagerDemo.instance.isPaying = true;
        // Coin shop purchases skip the confirmation dialog, and buyFromType is reset so the next
        // purchase is checked again.
        if (PaymentManagerDemo.instance.buyFromType == BuyFromType.CoinShop)
        {
            StartPaymentAfterConfirm();
            PaymentManagerDemo.instance.buyFromType = BuyFromType.None;
        }
        
        else if (ShowConfirm())
        {
			Debug.Log("_chargeIndex:"+_chargeIndex);
            UIManager.self.paymentConfirm.Show(PayTip(_chargeIndex));
        }   
        else
            StartPaymentAfterConfirm();
    }
    public void payByAliPay(int chargeId)
    {
        Debug.Log("payByAliPay,ChargeId:" + chargeId);

        using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject currentActivity = jcls.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            Debug.Log("curChargeindex :" + curChargeindex + "ChargeName:" + getChargeName(chargeId) + "ChargePrice" + getChargePrice(chargeId) + "ChargeExplain" + getChargeExplain(chargeId));
            // The first value sent is curChargeindex from the last purchase. Name, price and
            // description are looked up by chargeId, so any id other than 19, 51 or 52 sends empty
            // strings and price 0.
            mJavaClass.CallStatic("alipay", currentActivity, curChargeindex + "", 1 + "", getChargeName(chargeId) != null ? getChargeName(chargeId) : "",
                            getChargePrice(chargeId) + "", getChargeExplain(chargeId) != null ? getChargeExplain(chargeId) : "");
        }

    }

    /// <summary>
    /// Fixed prices for the three items sold through payByAliPay. Any other id gives 0.
    /// </summary>
    private int getChargePrice(int chargeId)
    {
        if (chargeId == 19)
        {
            return 30;
        }
        else if (chargeId == 51)
        {
            return 50;
        }
        else if (chargeId == 52)
        {
            return 100;
        }
        else
        {
            return 0;
        }
    }
    /// <summary>
    /// The ids here must match those in getChargePrice and getChargeExplain, because payByAliPay
    /// uses all three for the same chargeId.
    /// </summary>
    private string getChargeName(int chargeId)
    {
        if (chargeId == 19)
        {
            return "30元钻石大礼包(五折)";
        }
        else if (chargeId == 51)
        {
            return "50元钻石大礼包(四折)";
        }
        else if (chargeId == 52)
        {
            return "100元钻石大礼包(三折)";
        }
        else
        {
            return "";
        }
    }
    private string getChargeExplain(int chargeId)
    {
        if (chargeId == 19)
        {
            return "30元钻石大礼包(五折)可获得600钻石。";
        }
        else if (chargeId == 51)
        {
            return "50元钻石大礼包(四折)可获得1200钻石。";
        }
        else if (chargeId == 52)
        {
            return "100元钻石大礼包(三折)可获得3000钻石。";
        }
        else
        {
            return "";
        }
    }

    public string PayTip(int chargeIndex)
    {
		// Builds the confirmation text from the item's confirmDes, then the discount award text,
		// then the question. An empty discountStr adds nothing, and otherwise WordConfig turns it
		// into the award text.
		string str = "";
		if(PlatformSDKManager.instance.aldeniaSdk.discountStr != "")
			str = "额外" + WordConfig.GetDiscountAwardStr(PlatformSDKManager.instance.aldeniaSdk.discountStr);
		ChargeItem _chargeItem = PaymentManagerDemo.instance.getChargeItem(chargeIndex);

        // Charge 18 uses a fixed gift description while the superGriftGroup object is active.
        if(chargeIndex == 18 && UIManager.self.superGriftGroup.activeSelf)
            return "花费10元即可获得超值礼包，内含6个吸铁石，6个安全帽，3个双倍金币,"+str + "是否确定购买？";
        return _chargeItem.confirmDes + str +"是否确定购买？";
    }

    public bool isCT()
    {
        // Without a native class this returns false instead of making the call.
        if (mJavaClass != null)
            return  mJavaClass.CallStatic<bool>("isCT");
        return false;
    }

    public bool isLiantongCard()
    { 
        if (mJavaClass != null)
        {
			// True only when the native class exists and neither isCT nor isCM holds. isCM keeps
			// its last value, so call getIsCMUser first.
			if (!isCT() && !isCM)
			{
				return true;
			}
        }
        return false;
    }

    public bool isCTCard()
    {
        return false;
    }

    public void StartPaymentAfterConfirm()
    {
        // In the Windows editor the callback gets PAYMENT_SUCCESS at once and handleResult never
        // runs, so the totals are not updated there.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            callbackFunc(PaymentResultCode.PAYMENT_SUCCESS);
        }
        else
            doCharge();
    }

    bool ShowConfirm()
    {
        // The aldeniaSdk.isPayConfirm setting decides whether the confirmation dialog is shown.
        return PlatformSDKManager.instance.aldeniaSdk.isPayConfirm;
    }

    public void handleResult(string resultStr)//回调函数
    {
        Debug.Log("handleResult: " + resultStr);
        if (resultStr.Length > 0)
        {
            // Keeps only the leading code: two characters when the string starts with '-' and has
            // more, otherwise one. So '-1extra' becomes '-1' and '12' becomes '1'.
            resultStr = resultStr.Substring(0, resultStr.StartsWith("-") && resultStr.Length > 1 ? 2 : 1);
        }
        Debug.Log("resultStr: " + resultStr);
        int result = int.Parse(resultStr);
        if (result == PaymentResultCode.PAYMENT_SUCCESS)
        {
            // The price is looked up by curChargeindex, so the index stored by the current
            // purchase must still be in place when the result arrives.
            TotalPrice += GetChargePrice(curChargeindex);
            DayCharge += GetChargePrice(curChargeindex);
            Debug.Log("ChargePoint" + curChargeindex + " ChargeResult=SUCCESS");
        }
        else if (result == PaymentResultCode.PAYMENT_FAILED)
        {
            Debug.Log("discoutStr set null ");
            // Only a failure clears the pending discount text; no-result and other codes keep it.
            PlatformSDKManager.instance.aldeniaSdk.discountStr = "";
            Debug.Log("ChargePoint" + curChargeindex + " ChargeResult=FAILED");
        }
        else if (result == PaymentResultCode.PAYMENT_NORESULT)
        {
            Debug.Log("discoutStr set null 2");
            Debug.Log("ChargePoint" + curChargeindex + " ChargeResult=NORESULT");
        }
        else
        {
            Debug.Log("discoutStr set null 1");
            Debug.Log("ChargePoint" + curChargeindex + " ChargeResult=ORTHER_CODE");
        }

        // Every parsed code, unknown ones included, reaches the callback.
        callbackFunc(result);
    }
    public void onCancel()
    {
        // 999 is none of the PaymentResultCode values, and it signals a cancelled payment to the
        // callback.
        callbackFunc(999);//999:取消付费
    }

    public void doCharge()
    {
        Debug.Log("doCharge");

        #region 隧道方法调用
        // Charge 50 uses the native CHANNEL form and is skipped when there is no native class.
        // Every other index calls the plain form.
        if (curChargeindex == 50)
        {
            if (mJavaClass != null)
                mJavaClass.CallStatic("doCharge", curChargeindex, "CHANNEL");
        }
        else
            mJavaClass.CallStatic("doCharge", curChargeindex);
        #endregion
    }
    public int getResult(int chargeIndex)
    {
        // Calls the native class without a null check, so an init method must have run first.
        return mJavaClass.CallStatic<int>("getResult", chargeIndex);
    }

    public void exitGame()
    {
        Debug.Log("paymentsdk----------exitGame()");
        // Hands off to the channel SDK when there is one; sureExit is the method that reaches the
        // native exitGame.
        if (PlatformSDKManager.instance.channelSDK != null)
            PlatformSDKManager.instance.channelSDK.exitGame();
    }
    public void sureExit()
    {
        #region 隧道方法调用
        mJavaClass = new AndroidJavaClass("com.aldenia.PaymentSdkV2.PaymentJoy");

        using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject currentActivity = jcls.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            mJavaClass.CallStatic("exitGame", currentActivity);
        }
        #endregion
    }

    public bool haveMoreGame()
    {
        Debug.Log("haveMoreGame1");
        Debug.Log("haveMoreGame2");
        // The null check stops the call early, giving false when there is no native class.
        return mJavaClass != null && mJavaClass.CallStatic<bool>("haveMoreGame");
    }

    public void startMoreGame()
    {
        //隧道方法调用
        mJavaClass = new AndroidJavaClass("com.aldenia.PaymentSdkV2.PaymentJoy");

        using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject currentActivity = jcls.GetStatic<AndroidJavaObject>("currentActivity"))
        {
            mJavaClass.CallStatic("startMoreGame", currentActivity);
        }
    }

    public void ShowUUCunAd()
    {
        //隧道方法调用
        mJavaClass = new AndroidJavaClass("com.aldenia.PaymentSdkV2.PaymentJoy");
        Debug.Log("ShowUUCunAd");
        mJavaClass.CallStatic("interstitialAd");

    }

    public bool isMusic()
    {
        // The editor always reports music on, while a device asks the native class, which must
        // already be set.
        return Application.platform == RuntimePlatform.WindowsEditor 
            || mJavaClass.CallStatic<bool>("isMusicon");
    }

    #region 广点通广告平台
    /// <summary>
    /// A second native ad class, created again in each method below, so none of them needs earlier
    /// setup.
    /// </summary>
    private AndroidJavaClass mTecentADJavaClass = null;

    /// <summary>
    /// 展示 Banner 广告
    /// </summary>
    public void showBannerAd()
    {
         if (Application.platform == RuntimePlatform.WindowsEditor)
            return;
        Debug.Log("showbannerAd__________1");
        mTecentADJavaClass = new AndroidJavaClass("com.letang.gdtsdk.GdtSdkApi");
        Debug.Log("showbannerAd__________2");
        using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            Debug.Log("showbannerAd__________3");
            using (AndroidJavaObject currentActivity = jcls.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                Debug.Log("showbannerAd__________4");
                mTecentADJavaClass.CallStatic("showBannerAd", currentActivity);
                Debug.Log("showbannerAd__________5");
            }
        }
    }
    public void closeBannerAd()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
            return;
        Debug.Log("closeBannerAd-----------1");
        mTecentADJavaClass = new AndroidJavaClass("com.letang.gdtsdk.GdtSdkApi");
        Debug.Log("closeBannerAd-----------2");
        using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            Debug.Log("closeBannerAd-----------3");
            using (AndroidJavaObject currentActivity = jcls.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                Debug.Log("closeBannerAd-----------4");
                mTecentADJavaClass.CallStatic("closeBannerAd", currentActivity);
                Debug.Log("closeBannerAd-----------5");
            }
        }
    }
    /// <summary>
    /// 插屏广告展示
    /// </summary>
    public void showInterstitialAd()
    {
         if (Application.platform == RuntimePlatform.WindowsEditor)
            return;
        Debug.Log("showInterstitialAd-----------1");
        mTecentADJavaClass = new AndroidJavaClass("com.letang.gdtsdk.GdtSdkApi");
        Debug.Log("showInterstitialAd-----------2");
        using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            Debug.Log("showInterstitialAd-----------3");
            using (AndroidJavaObject currentActivity = jcls.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                Debug.Log("showInterstitialAd-----------4");
                mTecentADJavaClass.CallStatic("showInterstitialAd", currentActivity);
                Debug.Log("showInterstitialAd-----------5");
            }
        }
    }
    /// <summary>
    /// 关闭插屏广告
    /// </summary>
    public void closeInterstitialAd()
    {
         if (Application.platform == RuntimePlatform.WindowsEditor)
            return;
        Debug.Log("closeInterstitialAd-----------1");
        mTecentADJavaClass = new AndroidJavaClass("com.letang.gdtsdk.GdtSdkApi");
        Debug.Log("closeInterstitialAd-----------2");
        using (AndroidJavaClass jcls = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            Debug.Log("closeInterstitialAd-----------3");
            using (AndroidJavaObject currentActivity = jcls.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                Debug.Log("closeInterstitialAd-----------4");
                mTecentADJavaClass.CallStatic("closeInterstitialAd", currentActivity);
                Debug.Log("closeInterstitialAd-----------5");
            }
        }
    }
    #endregion

    #region 大额支付
    public void StartLargePayment(int _chargeIndex, CallBackFunc _calbackFunc)
    {
        // Uses the same guard and confirmation flow as startPayment but skips its refusal checks.
        // The native CHANNEL charge starts first, before callbackFunc and curChargeindex are
        // stored.
        if(PaymentManagerDemo.instance.isPaying)
        {
            return;
        }

        PaymentManagerDemo.instance.isPaying = true;
        if (mJavaClass != null)
        {
            mJavaClass.CallStatic("doCharge", _chargeIndex , "CHANNEL");
        }
        callbackFunc = _calbackFunc;
        curChargeindex = _chargeIndex;

        if(PaymentManagerDemo.instance.buyFromType == BuyFromType.CoinShop)
        {
            StartPaymentAfterConfirm();
            PaymentManagerDemo.instance.buyFromType = BuyFromType.None;
        }
        else if (ShowConfirm())
		{
			Debug.Log("_chargeIndex:"+_chargeIndex);
            UIManager.self.paymentConfirm.Show(PayTip(_chargeIndex));
        }
        else
            StartPaymentAfterConfirm();
    }

    public bool HasLargeCharge()
    {
        // Large payments count as available when the native pay type contains CHANNEL. The editor
        // returns true only when there is no native class.
        if (mJavaClass != null)
        {
            string madeByStr = mJavaClass.CallStatic<string>("getPayType");
            return madeByStr.Contains("CHANNEL");
        }
        else if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return true;
        }
        else
            return false;
    }
    #endregion
}
