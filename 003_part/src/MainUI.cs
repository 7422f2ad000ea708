/*
 * Runs the game's main menu screen. It decides which buttons and icons appear for the current
 * channel symbol and the SDK's settings, sends button clicks to other panels through UIManager,
 * and moves the player between the main view, the role and prop-shop view, and a running game.
 * Button visibility is rebuilt by refreshIcon whenever the menu is enabled and when competition
 * data arrives. SetUI swaps between two button sets according to the SDK version. OnShop and
 * OnShopBack work as a pair around a camera animation flag and the inMain flag, which
 * checkActivIcon uses to show or hide the stacked left-side buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class MainUI : MonoBehaviour {
	public static MainUI self;
    public UIAtlas mainAtlas; // the menu's atlas, which holds the item icons (set in the scene)
    public GameObject mainGroup;
    public GameObject shopGroup;
    public GameObject mainIcon;
    public GameObject exitBtn;
    public GameObject UICamera;
    public GameObject setPanel;
    public UISprite musicSprite;
    public GameObject roles;
    public GameObject moreGameBtn;
    public GameObject baiduHelpBtn;
	public GameObject kefuBtn;
	public GameObject sellpaymentBtn;
    public UISprite actIconSp;
    public GameObject carIconBtn; 
    public GameObject actIconBtn;
    public GameObject challengeBtn0;
    public GameObject ActCenterBtn;
    public GameObject PetBtn0;
    public GameObject PlayBtn0;
    public GameObject challengeBtn1;
    public GameObject RewardBtn1;
    public GameObject PetBtn1;
    public GameObject PlayBtn1;
	
    public GameObject Rank360Btn;
	public GameObject ChannelIconBtn;
    public GameObject vipBtn;
	public GameObject FIFABtn;
	public GameObject channelBtn;
	public UITexture channelTexture;

	public GameObject androidBtnGroup;
	public GameObject iosBtnGroup;

	public UITexture logo;

	public GameObject bearBarBtn;
	public GameObject qGameBtn;
	public Transform topObjects;
	public GameObject login360Btn;	
	public GameObject YunyingBtn;
	public TweenScale vipScale;
	public GameObject GetCharge;
    public GameObject showRecBtn;
    public GameObject redenvelopeGuide;
    /// <summary>
    /// Checked for null before being hidden in OnMission and ShowLotteryUI; no code here assigns
    /// it.
    /// </summary>
    private GameObject curShowIcon;

    /// <summary>
    /// Set true when OnShop plays the camera-in clip and cleared when OnShopBack plays the
    /// camera-out clip, so each clip plays only once per visit to the shop view.
    /// </summary>
    bool isCameraIn = false;
	/// <summary>
	/// downSit is the first slot of the left button column and upSit is the second. Each later slot
	/// adds the same offset again.
	/// </summary>
	Vector3 downSit = new Vector3 (-267.9898f, 353.17f, 0);
	Vector3 upSit = new Vector3(-267.9898f,554.8612f,0);
	/// <summary>
	/// Rebuilt on every refreshIcon call. Its order decides each button's slot in the left column,
	/// and checkActivIcon toggles all of them together.
	/// </summary>
	List<GameObject> leftShowBtns = new List<GameObject>();
    /// <summary>
    /// True while the main view is showing. checkActivIcon uses it to show the left buttons only in
    /// the main view.
    /// </summary>
    bool inMain = true;
    public bool isGuangtouqiang = false;
    public bool isGuangtouqiangRoleui = false;
    /// <summary>
    /// Stores the role id of the last game that reached the running state; it is set near the end
    /// of StartGame.
    /// </summary>
    public int preGameRoleID = 0;
    /// <summary>
    /// True while the PlayAnim coroutine runs. While it is set, StartGame skips its one-time setup
    /// block.
    /// </summary>
    bool isPlay = false;
    
    public void on360LoginSuccess()
    {
		login360Btn.SetActive(false);
    }
    public void on360LoginClick()
    {
        PlatformSDKManager.instance.channelSDK.login();
    }

    public void onCompetitionClick()
    {
		// For this one channel symbol, banner and interstitial ads are closed before a full-screen
		// panel opens; OnVip and StartGame do the same.
		if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TecentAdvertisement") {
			PaymentManagerDemo.instance.paymentSdk.closeBannerAd();
			PaymentManagerDemo.instance.paymentSdk.closeInterstitialAd();
		}
		SendLogManager.instance.SendPageLog(2, "主界面", "争霸赛", "争霸赛按钮的人数");
		PlatformSDKManager.instance.aldeniaSdk.sendCompetitionLog (1);
		UIManager.self.ShowPanel(UIManager.self.competitionUI, true);
    }
    public void onQGameStoreClick()
    {
		PlatformSDKManager.instance.aldeniaSdk.openStore ();
	}
    /// <summary>
    /// Opens an external web page in the device browser.
    /// </summary>
    private void onTiebaFormClick()
    {
        Application.OpenURL("http://tieba.baidu.com/f?kw=%D0%DC%B3%F6%C3%BB%D3%CE%CF%B7");
    }
	private void onChannelIconClick()
	{
		PlatformSDKManager.instance.channelSDK.onChannelIconClick ();
	}
    private void onTencentClick()
    {
        PlatformSDKManager.instance.aldeniaSdk.openQQPage();
    }
    private void onHuaweiClick()
    {
        UIManager.self.inputUI.show(PlatformSDKManager.instance.aldeniaSdk.getCDKeyData);
    }
	private void onFIFAClick()
	{
		UIManager.self.ShowPanel (UIManager.self.FIFAUI, true);
	}
	private void OnBaiduHelp()
	{
		Application.OpenURL ("http://m.18183.com/xcmzxdkp/158201.html");
	}
	private void OnRank360Btn()
	{
		Debug.Log ("OnRank360Btn");
		// The checks run in this order, and the first one that fails shows a short alert tip and
		// returns: the guide is still active, there is no internet, or the contest is not open.
		if (PlayerData.self.isGuide) {
            UIManager.self.showAlertTip("请先完成一局无尽模式！", 3.3f);
			return;
		}
		if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet) {
            UIManager.self.showAlertTip("请保持网络通畅！", 3.3f);
			return;
		}
		if (!PlatformSDKManager.instance.aldeniaSdk.isOpen360RankPk) {
            UIManager.self.showAlertTip("大赛尚未开放，\n请耐心等待！", 3.3f);
			return;
		}
		// If the SDK is already in the rank mode, the player goes straight to the role and shop
		// view; otherwise the rank panel opens first.
		if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel) {
			OnShop();
		} else {
			UIManager.self.ShowPanel(UIManager.self.Rank360UI, true);
		}
	}
	public void OnChallengeClick()
	{
		// Clears the rank mode, so a challenge entered from here is not treated as a rank-mode
		// game.
		PlatformSDKManager.instance.aldeniaSdk.Set360RankPkModel (false);
		Debug.Log ("onChallengeClick");
		if (PlayerData.self.isGuide) {
            UIManager.self.showAlertTip("请先完成一局无尽模式！", 3.3f);
			return;
		}
	
		// The connectivity tip is shown only on the first challenge entry, because the flag is
		// cleared right after.
		if (ChallengeManger.self.isFirstInChallenge) {
            UIManager.self.showAlertTip("请保持网络通畅！", 3.3f);
			ChallengeManger.self.isFirstInChallenge = false;
		}
		// Players who are not registered see the join panel; players who are registered go
		// straight to the challenge panel.
		if (!ChallengeManger.self.IsRegistered) {
			UIManager.self.ShowPanel (UIManager.self.joinChallengeUI, true);
		} else {
			
			UIManager.self.ShowPanel(UIManager.self.challengeNewUI, true);
		}

		SendLogManager.instance.SendPageLog (2, "主界面", "PK赛", "点击pk赛的人数");

	}

	void onCarClick()
	{
		PlatformSDKManager.instance.aldeniaSdk.openGameCenter ("car");
	}

   

	void OnAbout()
	{
		UIManager.self.aboutUI.Show ();
	}
	void OnHelp()
	{
		UIManager.self.helpUI.Show ();
	}

	public void OnGetCharge()
	{
        PlatformSDKManager.instance.aldeniaSdk.openOldRank("", "phoneFare","");
	}
	void Awake()
	{
		// The singleton is set in Awake so that other components can reach it from their own Start
		// or OnEnable.
		self = this;
		// The data comes back asynchronously to onGotCompetitionData, which rebuilds the icons
		// once the competition settings are known.
		PlatformSDKManager.instance.aldeniaSdk.getCompetitionData(new AldeniaSDK.GetCompetitionDataCallback(onGotCompetitionData));
	}
    void Start()
    {
        // While the current time falls inside a fixed date window, start is non-negative and end
        // is positive, and the activity button shows the alternate sprite.
        TimeSpan start = DateTime.Now - DateTime.Parse("2015-01-15");
        TimeSpan end = DateTime.Parse("2015-02-13") - DateTime.Now;

        Debug.Log("s1: " + start.TotalSeconds + "  s2: " + end.TotalSeconds);

        if ((int)start.TotalSeconds >= 0 && (int)end.TotalSeconds > 0)
        {
            actIconBtn.transform.GetComponent<UIButton>().normalSprite = "anniversaryActivity";
            actIconBtn.transform.FindChild("Background").GetComponent<UISprite>().spriteName = "anniversaryActivity";

            // MarkAsChanged forces NGUI to redraw the sprite after its name is changed in code.
            actIconBtn.transform.FindChild("Background").GetComponent<UISprite>().MarkAsChanged();
        }
		Debug.Log ("VERSION1:" + PlatformSDKManager.instance.aldeniaSdk.version);
		// For these two channel symbols, the whole top row is moved down to y = -50.
		if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_Tencent" || PlatformSDKManager.instance.scriptDefineSymbol == "Channel_QGame") {
			Vector3 vp = topObjects.localPosition;
			vp.y = -50;
			topObjects.localPosition = vp;
		}
		if(PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV"){
			SetUI ();
		}
    }


	public void SetUI()
	{
		Debug.Log ("VERSION2:" + PlatformSDKManager.instance.aldeniaSdk.version);
		 // One channel symbol always gets the second button set. Every other channel picks a set
		 // from the SDK version: version 0 gets the first set, and any other value gets the
		 // second.
		 if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV") {
            Debug.Log("Channel_TencentTV");
			challengeBtn1.SetActive (false);
			RewardBtn1.SetActive (true);
			PlayBtn1.SetActive (true);
			challengeBtn0.SetActive (false);
			ActCenterBtn.SetActive (false);
			PlayBtn0.SetActive (false);
			actIconBtn.SetActive (false);
			// In the second button set, the channel icon moves to a fixed top-right position.
			ChannelIconBtn.transform.localPosition = new Vector3 (255f, 560f, 0f);
            Debug.Log("111");
		} else {
			if (PlatformSDKManager.instance.aldeniaSdk.version == 0) {
				Debug.Log ("00");
				challengeBtn0.SetActive (true);
				ActCenterBtn.SetActive (true);
				PlayBtn0.SetActive (true);
				// The rank button appears only on the channel that IsQihooChannel reports and only
				// while the contest is open. There it takes the place of the first challenge
				// button.
				if(!PlatformSDKManager.instance.IsQihooChannel())
					Rank360Btn.SetActive (false);
				else {
					if(PlatformSDKManager.instance.aldeniaSdk.isOpen360RankPk)
					{
						Rank360Btn.SetActive (true);
						challengeBtn0.SetActive (false);
					}
				}
				challengeBtn1.SetActive (false);
				RewardBtn1.SetActive (false);
				PlayBtn1.SetActive (false);
                Debug.Log("000");	
			} else {
                Debug.Log("11");
                challengeBtn1.SetActive(true);
                RewardBtn1.SetActive(true);
                PlayBtn1.SetActive(true);
                challengeBtn0.SetActive(false);
                ActCenterBtn.SetActive(false);
                PlayBtn0.SetActive(false);
                ChannelIconBtn.transform.localPosition = new Vector3(255f, 560f, 0f);
                Debug.Log("111");
	    }

		}
	}

	void onSellPaymentIconClick()
	{
        Debug.Log("onSellPaymentIconClick");
	}

	public void onGotCompetitionData(CompetitionData data)
	{
		// A null result leaves the icons exactly as they were.
		if (data == null)
        {
			return;
        }
		refreshIcon ();
	}

	/// <summary>
	/// Depth-first search for a transform with the given name, starting at trans itself. The loop
	/// stops at the first match, so when several objects share a name the earliest one in child
	/// order wins. A child is searched recursively only when it has more than one child of its own.
	/// </summary>
	private GameObject findChildByName(Transform trans, string name)
	{
		GameObject targetObj = null;
		if (trans.name == name)
		{
			targetObj = trans.gameObject;
		}
		else
		{
			for (int i = 0; i < trans.childCount; ++i)
			{
				if (trans.GetChild(i).name == name)
				{
					targetObj = trans.GetChild(i).gameObject;
				}
				else
				{
					if (trans.GetChild(i).childCount > 1)
					targetObj = findChildByName(trans.GetChild(i), name);
				}
				if (targetObj != null) break;
			}
		}
		return targetObj;
	}

	public void refreshIcon()
    {
        Debug.Log ("PlatformSDKManager.instance.aldeniaSdk.isShowGetCharge----------------"+PlatformSDKManager.instance.aldeniaSdk.isShowGetCharge);
        // The charge button simply mirrors the SDK flag every time the icons are refreshed.
        if (PlatformSDKManager.instance.aldeniaSdk.isShowGetCharge)
        {
            GetCharge.SetActive(true);
        }
        else
        {
            GetCharge.SetActive(false);
        }


		if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_Tieba") {
						moreGameBtn.SetActive (false);
						bearBarBtn.SetActive (true);
		} else {
			// MakePixelPerfect resizes the channel texture to the native size of its image.
			channelTexture.MakePixelPerfect ();
		}
        if (PlatformSDKManager.instance.IsQihooChannel())
        {
			login360Btn.SetActive (true);
		} else
			login360Btn.SetActive (false);
		androidBtnGroup.SetActive (true);
		iosBtnGroup.SetActive (false);

		// All three known competition groups are hidden first, and then the one named by
		// competitionParam is shown. For example, a parameter of 1 shows "CompetitionGroup_1". If
		// no object has that name, all three stay hidden.
		GameObject comGroup = findChildByName (transform, "CompetitionGroup_0");
		if (comGroup != null) comGroup.SetActive (false);
		comGroup = findChildByName (transform, "CompetitionGroup_1");
		if (comGroup != null) comGroup.SetActive (false);
		comGroup = findChildByName (transform, "CompetitionGroup_2");
		if (comGroup != null) comGroup.SetActive (false);
		comGroup = findChildByName (transform, "CompetitionGroup_" + PlatformSDKManager.instance.aldeniaSdk.competitionParam);
		if (comGroup != null)
		{
			comGroup.SetActive (true);
		}

		// Every optional icon is reset to hidden before the left list is rebuilt, so an icon left
		// over from an earlier refresh never stays visible.
		sellpaymentBtn.SetActive (false);
		carIconBtn.SetActive (false);
        actIconBtn.SetActive(false);
		FIFABtn.SetActive (false);
		channelBtn.SetActive (false);
		leftShowBtns.Clear ();
		logo.transform.localPosition = new Vector3 (0f, 417.4928f, 0f);

        if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_Tencent" || PlatformSDKManager.instance.scriptDefineSymbol == "Channel_Huawei" || PlatformSDKManager.instance.scriptDefineSymbol == "Channel_QGame")
        {
            if (PlatformSDKManager.instance.aldeniaSdk.isShowChannelIcon)
                channelBtn.SetActive(true);
        }
        else if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_Baidu" || PlatformSDKManager.instance.scriptDefineSymbol == "Channel_BaiduMM" || PlatformSDKManager.instance.scriptDefineSymbol == "Channel_Tieba")
        {
            baiduHelpBtn.SetActive(true);
        }
		if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_Tieba")
						channelBtn.SetActive (true);

		// For two channel symbols, the logo is resized and moved down from the default position
		// set above.
		if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_Tencent" || PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV") {
			logo.GetComponent<UITexture>().SetDimensions(544,378);
			logo.transform.localPosition = new Vector3(0,388f,0);
		}
		if(PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV"){
			challengeBtn0.SetActive (false);
			challengeBtn1.SetActive (false);
		}
		if(PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV") {
		} else {
			// The first left slot goes to the activity center on SDK version 0 and to the second
			// challenge button on other versions. The vip button always takes the last slot.
			if (PlatformSDKManager.instance.aldeniaSdk.version == 0)
				leftShowBtns.Add (ActCenterBtn);
			else
				leftShowBtns.Add (challengeBtn1);
		}
		if (PlatformSDKManager.instance.scriptDefineSymbol != "Channel_TencentTV")
			if (PlatformSDKManager.instance.aldeniaSdk.chanelId != "1000000")
				leftShowBtns.Add (actIconBtn);
		if (PlatformSDKManager.instance.aldeniaSdk.isShowCar)
		    leftShowBtns.Add(carIconBtn);
		leftShowBtns.Add (vipBtn);
		// Slot i is placed at downSit plus i times (upSit minus downSit), which is a step of
		// 201.6912 in y. With four buttons, the y values are 353.17, 554.8612, 756.5524 and
		// 958.2436, and x stays the same.
		for (int i = 0; i < leftShowBtns.Count; ++i) {
			leftShowBtns[i].SetActive(true);
			leftShowBtns[i].transform.localPosition = downSit + (upSit - downSit) * i;
		}

        // The more-games button stays visible only when the payment SDK reports more games.
        moreGameBtn.SetActive(PaymentManagerDemo.instance.paymentSdk.haveMoreGame());
    }
	void OnItemClick()
    {
    }
	private void onActIconClick()
	{
		SendLogManager.instance.SendPageLog (2, "主界面", "最新活动", "点击最近活动按钮的人数");
        Debug.Log("onActIconClickonActIconClickonActIconClick----------------------------------");
		PlatformSDKManager.instance.aldeniaSdk.OpenshowActivityPageT ();
	}

	string getTicketStr()
	{
		// Builds a string like "5_2,15_0,30_1" from the ticket counts for 5, 15 and 30.
		string str = "";
		int ticket5 = ItemDropMgr.GetTicket (5);
		int ticket15 = ItemDropMgr.GetTicket (15);
		int ticket30 = ItemDropMgr.GetTicket (30);
		str = "5_" + ticket5 + ",15_" + ticket15 + ",30_" + ticket30;
		return str;
	}
    private void onKefuClick()
    {
	   UIManager.self.ShowPanel(UIManager.self.CustomerServicePanelUI, true);
    }

    private void OnDisable()
    {
		Debug.Log("MainUIOnDisable");
        // The scroll notice is closed whenever the menu is disabled, for example when StartGame
        // hides the main panel.
        PlatformSDKManager.instance.channelSDK.closeScrollNotice();
    }

    private void OnEnable()
    {
        redenvelopeGuide.SetActive(false);
        if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_yidong")
        {
            showRecBtn.SetActive(true);
        }
        else
        {
            showRecBtn.SetActive(false);
        }
		// SetUI runs on enable only after the SDK reports that the settings for the main menu have
		// arrived.
		if (PlatformSDKManager.instance.aldeniaSdk.isGetMainuiSetDate)
			SetUI ();
        Debug.Log("---------mainui   OnEnable---------------------");
        Debug.Log(PlatformSDKManager.instance.aldeniaSdk.texActLogo);
        if (PlatformSDKManager.instance.aldeniaSdk.IsShowSmallAmountGift(1))
        {
            UIManager.self.ShowPanel(UIManager.self.LimitGiftUI, true);
        }
        Debug.Log("Is show small---------:" + PlatformSDKManager.instance.aldeniaSdk.IsShowSmallAmountGift(1));

        // The music sprite is synced with the saved music flag each time the menu appears, showing
        // one of two sprites.
        if (PlayerData.self.isMusic)
            musicSprite.spriteName = "201406211947";
        else
            musicSprite.spriteName = "201406211949";
		setPanel.SetActive(false);
		// The icons are rebuilt every time the menu is enabled, so changes in SDK flags made while
		// it was hidden take effect.
		refreshIcon ();
		StartCoroutine("delayCheckKefu");

        DoubleGiftBoxManager.Instance.TryShow(GiftPushPageId.主界面);
    }
    IEnumerator delayCheckKefu()
    {
        // Waits 0.1 seconds before reading the channel id. The support button is then hidden for
        // four specific channel ids and shown for every other id.
        yield return new WaitForSeconds(0.1f);
        Debug.Log("checkIsShowKefuBtn,channelId is " + PlatformSDKManager.instance.aldeniaSdk.chanelId);
			if (PlatformSDKManager.instance != null)
				kefuBtn.SetActive(PlatformSDKManager.instance.aldeniaSdk.chanelId != "1000000" && PlatformSDKManager.instance.aldeniaSdk.chanelId != "2000000" && PlatformSDKManager.instance.aldeniaSdk.chanelId != "3000000" && PlatformSDKManager.instance.aldeniaSdk.chanelId != "0002160");
			else
				StartCoroutine("delayCheckKefu");
    }

	void checkActivIcon()
	{
		for (int i = 0; i < leftShowBtns.Count; ++i) {
			leftShowBtns [i].SetActive (inMain);
		}
	}

	void Update()
	{
		// Runs every frame: the vip button's scale tween plays only while a daily vip reward can
		// be collected.
		if (VipManager.instance.isTodayCanGetDailyReward ()) {
						vipScale.enabled = true;
				} else {
			vipScale.enabled = false;
		}
	}

	public void OnMainPlay(GameObject go = null)
	{
		// Only the endless-mode play button logs and tries the role push. Calls with no object or
		// with another object skip both.
		if (go != null && go.name == "PlayButton0") {
			SendLogManager.instance.SendPageLog(2, "主界面", "无尽模式", "点击无尽模式按钮的人数");

			if (IsPushRole())
			{
				isGuangtouqiang = true;
				isGuangtouqiangRoleui = true;
			}
		}
		// The role panel opens first, and then the push panel opens over it. isGuangtouqiang is
		// cleared so the push shows only once for that click.
		UIManager.self.ShowPanel(UIManager.self.RoleUI, true);
		if (isGuangtouqiang)
		{
			isGuangtouqiang = false;
			UIManager.self.ShowPanel(UIManager.self.GuangtouqiangPushPanelUI, true);
		}
		// Resets the rank mode, the start-from-SDK flag and the challenge sign type, so the game
		// that follows starts as a plain endless game.
		PlatformSDKManager.instance.aldeniaSdk.Set360RankPkModel (false);
		PlatformSDKManager.instance.aldeniaSdk.isStartFromSDK = false;
		ChallengeManger.self.enterSignType = SignType.NotJoin;
        OnShop();
	}

    public void StartGame()
    {
		GameManager.self.newReeurrectionTimes = 0;//newResurrectionTimes清零
        // Started from the prop shop before the role screen was ever shown: the saved role.
        int curRoleId = RoleUI.self != null ? RoleUI.self.curRoleId : RoleManager.self.roleId;
        // A locked role opens the purchase tip, and StartGame returns before any game state
        // changes.
        if (!RoleManager.self.IsRoleUnlock(curRoleId))
        {
            PaymentManagerDemo.instance.ShowBuyTip(curRoleId);
            return;
        }
		// The first time the player starts while in a competition, a saved flag is stored.
		// ShopBackMain reads that flag to decide whether backing out needs a warning.
		if (PlatformSDKManager.instance.aldeniaSdk.isjoinComptition) {
			PlayerUtils.Save("isEnterCompetitionOnce", 1);
			PlatformSDKManager.instance.aldeniaSdk.sendCompetitionLog(2);
			SendLogManager.instance.SendPageLog(2, "角色选择界面", "开始游戏", "挑战争霸赛玩法的次数");
		}
        
        // Setup runs only when PlayAnim is not running. It reads experience data, records the
        // level at start, shows the house start animation if the start scene is enabled, and
        // counts a play outside the guide.
        if (!isPlay)
        {
			ExpManager.self.ReadData();
			ExpManager.self.startGameLevel = ExpManager.self.GetCurLevel(RoleManager.self.roleId);
			BearUIManager.getInstance ().mInf.StartGame1 ();
			if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TecentAdvertisement") {
				PaymentManagerDemo.instance.paymentSdk.closeBannerAd();
				PaymentManagerDemo.instance.paymentSdk.closeInterstitialAd();
			}
			// Passing true lets OnShopBack leave the shop view without the competition warning and
			// without clearing the competition flag.
			OnShopBack (true);
			OnMissionBack ();
            
			if (BearUIManager.getInstance ().mInf.IsShowStartScene () == true)
				GameObject.Find ("3DUIHouse").GetComponent<UIHouse> ().StartGameAnim ();
			UIManager.self.ShowPanel (UIManager.self.MainUI, false);
            if(!PlayerData.self.isGuide)
			    PlayerData.self.AddPlayTime();
            
        }
		AchievementManager.self.playGame ();
		if (PlatformSDKManager.instance.aldeniaSdk.isjoinComptition == false)
						if(PlatformSDKManager.instance.aldeniaSdk.IsYidongChannel())
		{
						PaymentManagerDemo.instance.paymentSdk.startPlayRes ();
				}
		// When the start scene is shown, the method returns here and leaves the game state
		// unchanged, so music, Playing state and the switch to the run panel are skipped.
		if (BearUIManager.getInstance ().mInf.IsShowStartScene () == true)
						return;
        preGameRoleID = curRoleId;
		MusicManager.self.PlayBackgroundMusic();
		Master.gameState = GameState.Playing;
        UIManager.self.ShowPanel(UIManager.self.MainUI, false);
        UIManager.self.ShowPanel(UIManager.self.House, false);
		UIManager.self.ShowPanel(UIManager.self.GameRunUI, true);
    }
    public void OnPlayNew()
    {
        UIManager.self.ShowPanel(UIManager.self.PropUI,true);
    }

	public void OnPlay()
    {
        // If the role panel is visible but does not allow play, the click does nothing.
        if (RoleUI.self != null && RoleUI.self.gameObject.activeInHierarchy)
        {
            if (!RoleUI.self.isCanPlay)
                return;
        }
        redenvelopeGuide.SetActive(false);
        Debug.Log("OnPlay--------------------:");
        // When the role panel is locked nothing happens. In a single PK game the role must be
        // unlocked and the versus panel opens in match state. Every other case starts the game
        // directly.
        if (RoleUI.self != null && RoleUI.self.islock)
        {
        }
        else if (ChallengeManger.self.IsSinglePK())
        {
            if (!RoleManager.self.IsRoleUnlock(RoleUI.self.curRoleId))
            {
                PaymentManagerDemo.instance.ShowBuyTip(RoleUI.self.curRoleId);
                return;
            }
            ChallengeManger.self.vsUIState = VSState.Match;
            UIManager.self.ShowPanel(UIManager.self.vsUI, true);
        }
        else
        {
            StartGame();
        }
    }
    IEnumerator PlayAnim()
    {
        // isPlay stays true for the 1.6 seconds of this sequence. It blocks the setup block in
        // StartGame before the game moves to the idle scene state and starts the video.
        isPlay = true;
        yield return new WaitForSeconds(0.4f);
        GameObject.Find("3DUIHouse").GetComponent<UIHouse>().PlayBearScare();
        yield return new WaitForSeconds(1.2f);
        Master.gameState = GameState.scene_idel;
        isPlay = false;
        UIManager.self.ShowPanel(UIManager.self.House, false);
        UIManager.self.ShowPanel(UIManager.self.MainUI, false);
        BearUIManager.getInstance().mInf.StartVideo();
    }
	void OnMission()
	{
		// The shop view is closed before the puzzle panel opens. ShowLotteryUI does the same steps
		// without closing the shop.
		OnShopBack ();
		inMain = false;

		mainIcon.SetActive (false);
		carIconBtn.SetActive (false);
        if (curShowIcon) curShowIcon.SetActive(false);

		checkActivIcon ();
        UIManager.self.ShowPanel(UIManager.self.PuzzleUI, true);
	}

	private void ShowLotteryUI()
	{
		inMain = false;
		mainIcon.SetActive (false);
		carIconBtn.SetActive (false);
        if (curShowIcon) curShowIcon.SetActive(false);
		checkActivIcon ();
		UIManager.self.ShowPanel(UIManager.self.PuzzleUI, true);
	}
	
	void OnMissionBack()
	{
		// Returns to the main view state and closes the puzzle panel. It does not change the
		// camera or the shop group.
		inMain = true;
		UIManager.self.ShowPanel(UIManager.self.PuzzleUI, false);

		mainIcon.SetActive (true);
		
		exitBtn.SetActive (true);
		checkActivIcon ();
	}
	
	public void OnPet()
	{
		PlatformSDKManager.instance.aldeniaSdk.Set360RankPkModel (false);
		UIManager.self.ShowPanel(UIManager.self.NewPetUI, true);
		SendLogManager.instance.SendPageLog (1,"角色选择界面", "宠物界面", "点击宠物按钮次数");
	}

    public void OnVip()
    {
        // Records where the vip panel was opened from before it is shown.
        UI_VIPShowPanel.chargeUI_From_Type = 3;
		if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TecentAdvertisement") {
			PaymentManagerDemo.instance.paymentSdk.closeBannerAd();
			PaymentManagerDemo.instance.paymentSdk.closeInterstitialAd();
		}
		SendLogManager.instance.SendPageLog (2, "主界面", "黄金vip", "点击vip按钮的人数");
		PlatformSDKManager.instance.aldeniaSdk.Set360RankPkModel (false);
        UIManager.self.ShowPanel(UIManager.self.VIPShowPanel, true);
    }
    public void OnShop()
    {
        Debug.Log("isGroup: " + ChallengeManger.self.enterSignType);
        // Entering the shop view first returns to the main state, so the puzzle panel closes.
        // inMain is then set to false, which hides the left buttons.
        OnMissionBack();
        UIManager.self.ShowPanel(UIManager.self.RoleUI, true);        
        PlayerData.self.hidePropShop();
        mainIcon.SetActive(false);
        
        shopGroup.SetActive(true);
        // The tweens are collected after shopGroup is activated. Each one is rewound and enabled,
        // so the slide-in plays again on every visit.
        TweenPosition[] tPos = shopGroup.GetComponentsInChildren<TweenPosition>();
        mainGroup.SetActive(false);
		inMain = false;
		checkActivIcon ();
        foreach (TweenPosition tp in tPos)
        {
            tp.ResetToBeginning();
            tp.enabled = true;
        }
        // The camera-in clip plays only when the camera is not already in. OnShopBack plays the
        // matching camera-out clip.
        if (!isCameraIn)
        {
            UICamera.animation.Play("camera4");
            isCameraIn = true;
        }
    }

    void MoveCamera()
    {
    }

    void ResetCamera()
    {
    }



    public void ShowRedEnvelopeGuide()
    {
        StartCoroutine(showGuide());
        
    }

    IEnumerator showGuide()
    {
        Debug.Log("startshowguide");
        redenvelopeGuide.SetActive(true);
        // The red-envelope guide stays visible for 3 seconds and then hides itself.
        yield return new WaitForSeconds(3f);
        redenvelopeGuide.SetActive(false);
        Debug.Log("endshowguide");
    }

	public void OnShopBack()
	{
        OnShopBack(false);
    }

    public void OnClickPrizeBtn()
    {
        SendLogManager.instance.SendPageLog(2, "角色选择界面", "奖品", "点击奖品按钮的人数");
        UIManager.self.ShowPanel(UIManager.self.PuzzleUI, true);
    }

    //角色选择界面上的返回按钮
    public void OnShopBackBtn()
    {
        OnShopBack(false);
    }

    /// <summary>
    /// When the role panel is locked nothing happens. Otherwise the camera is brought back if
    /// needed before returning to the main view.
    /// </summary>
    void OnShopBack(bool isStartGame = false)
    {
        if (RoleUI.self != null && RoleUI.self.islock)
        {
        }
        else
        {
            if (isCameraIn)
            {
                UICamera.animation.Play("camera5");
                isCameraIn = false;
            }
            ShopBackMain(isStartGame);
        }
	}


    void CompetitionBackMain()
    {
        // Called as the confirm action of the competition warning. It clears the competition flag
        // and restores the main view like ShopBackMain, but never opens the challenge panel.
        PlatformSDKManager.instance.aldeniaSdk.isjoinComptition = false;
        inMain = true;
        PlayerData.self.hidePropShop();
        UIManager.self.ShowPanel(UIManager.self.RoleUI, false);
        UIManager.self.ShowPanel(UIManager.self.PuzzleUI, false);
        shopGroup.SetActive(false);

        mainIcon.SetActive(true);
        exitBtn.SetActive(true);
        MusicManager.self.PlayHouseMusic();
        mainGroup.SetActive(true);
        checkActivIcon();
    }

	void ShopBackMain(bool isStartGame = false)
    {
        if (!isStartGame)
        {
            // competitionCondistion is split on '_', and only its first token is read. For "3_x",
            // conArr[0] is "3", and a player who has joined but never entered sees the warning,
            // and the method returns without leaving the shop view.
            string[] conArr = PlatformSDKManager.instance.aldeniaSdk.competitionCondistion.Split('_');
            Debug.Log(PlatformSDKManager.instance.aldeniaSdk.isjoinComptition);
            Debug.Log("-------------conArr[0]----------" + conArr[0]);
            bool isEnterCompeOnce = PlayerUtils.GetInt("isEnterCompetitionOnce", 0) == 1;
            if (PlatformSDKManager.instance.aldeniaSdk.isjoinComptition && (conArr[0] == "2" || conArr[0] == "3") && !isEnterCompeOnce)
            {
				string tipstr = "您正在参加争霸赛,返回后报名费将不会返还,建议您继续比赛。";
				UIManager.self.showTipUI.Show(tipstr, CompetitionBackMain);
                return;
            }
        }
        // When returning from the shop view by choice, the competition flag is cleared. When
        // starting a game, it is kept so the game still counts as a competition game.
        if (!isStartGame)
            PlatformSDKManager.instance.aldeniaSdk.isjoinComptition = false;
        // A single PK player who did not come through revenge goes back to the challenge panel.
        if (ChallengeManger.self.IsSinglePK() && ChallengeManger.self.enterSignType != SignType.Single_revenge)

        {
			UIManager.self.ShowPanel (UIManager.self.challengeNewUI, true);
		}
		inMain = true;
        PlayerData.self.hidePropShop();
        UIManager.self.ShowPanel(UIManager.self.RoleUI, false);
        UIManager.self.ShowPanel(UIManager.self.PuzzleUI, false);
        shopGroup.SetActive(false);

        mainIcon.SetActive(true);
        exitBtn.SetActive(true);
        MusicManager.self.PlayHouseMusic();
        mainGroup.SetActive(true);
        checkActivIcon();
        
    }
    IEnumerator ShowSelectedRole()
    {
        // Role objects are named by role id plus one. For example, role 0 is the child "1". The
        // current role walks out, the coroutine waits for that clip's length, and then the saved
        // role walks in and its sit clip is queued.
        GameObject roleClone = roles.transform.FindChild((RoleUI.self.curRoleId + 1).ToString()).gameObject;
        roleClone.animation.Play("WalkOutMirror");
        yield return new WaitForSeconds(roleClone.animation["WalkOutMirror"].length);
        roleClone.SetActive(false);
        roleClone = roles.transform.FindChild((RoleManager.self.roleId + 1).ToString()).gameObject;
        roleClone.SetActive(true);
        roleClone.animation.Play("WalkIntoMirror");
        roleClone.animation.PlayQueued("Sit" + (RoleManager.self.roleId + 1));
    }
	
	void OnPuzzle()
	{
		UIManager.self.ShowPanel (UIManager.self.PuzzleUI, true);
	}
	void OnMissionSmall()
	{
		UIManager.self.ShowPanel(UIManager.self.PuzzleUI, false);
	}

    public void OnEverydayTaskUIOpen()
    {
        // Both the date string from the SDK and an internet connection are required before the
        // activity flag is checked. OnJewelUIOpen repeats the same checks.
        if (PlatformSDKManager.instance.aldeniaSdk.datatimes != "" && PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            if (JewelManager.instance.isOpenActivity)
            {
                SendLogManager.instance.SendPageLog(2, "主界面", "每日挑战", "进入每日挑战界面次数");
                UIManager.self.ShowPanel(UIManager.self.EverydayTaskPanelUI, true);
            }
            else
            {
                UIManager.self.showAlertTip("每日任务尚未开启", 3.3f);
            }
        }
        else
        {
            UIManager.self.showAlertTip("请联网重新登录游戏", 1.5f);
        }
    }

    void OnReward()
    {
       
    }

    void OnRole()
    {
        UIManager.self.ShowPanel(UIManager.self.RoleUI, true);
        PlayerData.self.hidePropShop();
    }

    void OnProp()
    {
        PlayerData.self.openPropShop();
    }

    void OnSkill()
    {
        UIManager.self.ShowPanel(UIManager.self.RoleUI, false);
        PlayerData.self.hidePropShop();
    }

    private void onGameCenterClick()
    {
		PlatformSDKManager.instance.aldeniaSdk.Set360RankPkModel (false);
		SendLogManager.instance.SendPageLog(2, "主界面", "百宝箱", "点击百宝箱按钮的人数");
        PlayerData.self.openGameCenter();
    }


    void OnLottery()
    {
        UIManager.self.ShowPanel(UIManager.self.MainUI, false);
        UIManager.self.ShowPanel(UIManager.self.LotteryUI, true);
    }

    void OnExit()
    {
		PaymentManagerDemo.instance.paymentSdk.exitGame();
    }

    void OnSetBtn()
    {
        if (setPanel.activeSelf)
            setPanel.SetActive(false);
        else
            setPanel.SetActive(true);
    }

    void OnMute()
    {
        // Flips the saved music flag and sets the matching sprite. MarkAsChanged makes NGUI redraw
        // it.
        PlayerData.self.isMusic = !PlayerData.self.isMusic;
        if (PlayerData.self.isMusic)
            musicSprite.spriteName = "201406211947";
        else
            musicSprite.spriteName = "201406211949";

        musicSprite.MarkAsChanged();

        Debug.Log(PlayerData.self.isMusic);
        Debug.Log("musicSprite.spriteName" + musicSprite.spriteName);
    }

    void OnMoreGame()
    {
		PaymentManagerDemo.instance.paymentSdk.startMoreGame();
    }

    public void OnYiyuanButton()
    {
        // After four collections the button does nothing. For example, a saved count of 3 still
        // opens the reward panel, but a count of 4 does not.
        if (PlayerUtils.GetInt("GetYiyuanCount", 0) >= 4)
            return;
        RewardUI.Show(ShowUIType.FromyiyuanLibao);
    }

    public void OnJewelUIOpen()
    {
        if (PlatformSDKManager.instance.aldeniaSdk.datatimes != "" && PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            if (JewelManager.instance.isOpenActivity)
            {
                SendLogManager.instance.SendPageLog(2, "主界面", "每日挑战", "进入每日挑战界面次数");
                UIManager.self.ShowPanel(UIManager.self.EverydayTaskPanelUI, true);
            }
            else
            {
                UIManager.self.showAlertTip("每日任务尚未开启", 3.3f);
            }
        }
        else
        {
            UIManager.self.showAlertTip("请联网重新登录游戏", 1.5f);
        }
    }

    public void OnChristmasGiftButtonClick()
    {
        SendLogManager.instance.SendPageLog(2, "主界面", "圣诞派送", "进入圣诞树界面的次数");
        UIManager.self.ShowPanel(UIManager.self.ChristmasGiftPushPanel, true);
    }

	public void OnYunyingBtn()
	{

	}

    public bool IsPushRole()
    {
        // Returns true at most once per MainUI instance. The push must be enabled, the guide must
        // be finished, and role 10 must still be locked. The first call outside the guide uses up
        // the one-time flag whatever the result.
        if (PlatformSDKManager.instance.aldeniaSdk.isPushGuangtouqiang)
        {
            if (PlayerData.self.isGuide)
            {
                return false;
            }
            else if (isShowGuangtouqiangPush)
            {
                isShowGuangtouqiangPush = false;
                bool isUnlock = RoleManager.self.IsRoleUnlock(10);
                return !isUnlock;
            }
            else
                return false;
            
        }
        return false;
    }

    /// <summary>
    /// A one-time flag that IsPushRole uses up the first time it is called outside the guide.
    /// </summary>
    bool isShowGuangtouqiangPush = true;

    public void ShowPlayRec()
    {
        // Does nothing unless IsYidongChannel reports true.
        if (!PlatformSDKManager.instance.aldeniaSdk.IsYidongChannel())
            return;
        PaymentManagerDemo.instance.paymentSdk.showPlayRec();
    }
}
