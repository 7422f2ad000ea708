/*
 * Owns the game's panel navigation through a singleton, self, which Awake sets. Every panel opened
 * or closed through ShowPanel is recorded in showUIList in the order it was opened. The last entry
 * is treated as the top panel: it names the current panel, receives OnClose when Escape is
 * pressed, and decides whether role selection is touchable. Queued pop-window callbacks run one
 * per showPopWindows call, and only while the main screen, or the guide with the main screen, is
 * the whole list. The camera coroutines move between the main screen and the shop by playing one
 * clip forward and then backward.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIManager : MonoBehaviour {
	/// <summary>
	/// A callback that opens one pop window when it is dequeued.
	/// </summary>
	public delegate void PopWinCallMethod ();
	
	public static UIManager self;
	/// <summary>
	/// First in, first out: entries are appended by addPopWindow and taken from index 0.
	/// </summary>
	public List<PopWinCallMethod> popWinCallMethods = new List<PopWinCallMethod> ();
	/// <summary>
	/// showPopWindows only reads this flag; while it is true the queue stays put.
	/// </summary>
	public bool isShowingPopWin = false;

	public void addPopWindow (PopWinCallMethod popWin) {
		Debug.Log(popWin);		
		popWinCallMethods.Add (popWin);
	}
	
	/// <summary>
	/// Runs at most one queued callback per call. It removes the entry before invoking it, so a
	/// callback that calls showPopWindows again moves on to the next entry instead of repeating
	/// itself. For example, with [A, B] queued and only MainUI listed, one call runs A and leaves
	/// [B].
	/// </summary>
	public void showPopWindows () {	
		if (!self.isShowActivityPanel())
			return;
		
		if (isShowingPopWin)
			return;		
		
		if (popWinCallMethods.Count > 0) {
			PopWinCallMethod temp = popWinCallMethods [0];
			popWinCallMethods.RemoveAt (0);
			temp ();
		}
	}
		
	

	public GameObject RedEnvolopePanel;
	public GameObject NewSignInPanel;
	public GameObject PanelAnchor;
	
	public GameObject RewardUI;
	public GameObject House;
	public GameObject MainUI;
	public GameObject ScoreCountUI;
	public GameObject GameRunUI;
	public GameObject PropUI;
	public GameObject IOSPropUI;
	public GameObject RoleUI;
	public GameObject PauseUI;
	public GameObject RescurrectionUI;
	public GameObject NewResurrectionUI;
	public GameObject GuideUI;
	public GameObject StartGameUI;
	public GameObject LotteryUI;
	public GameObject PuzzleUI;
	public GameObject CoinShopUI;
	public GameObject IOSCoinShopUI;
	public GameObject IOSCoinShopConfirmUI;
	public GameObject ExitUI;
	public GameObject UpgradeUI;
	public GameObject LoadingUI;
	public GameObject DropBoxUI;	
	public GameObject RankPanelUI;
	

	public GameObject FairyUI;
	public GameObject FairyInfoUI;
	public GameObject NewPetUI;
	public GameObject DropPetEggPanel1;
	public GameObject DropPetEggPanel2;
	public GameObject SinglePKPauseTipUI;

	public GameObject CardUIPanel;
	
	public PaymentTipUI paymentTipUI;
	public ActivityDesUI activityDesUI;
	public HelpUI helpUI;
	public AboutUI aboutUI;
	public InternetTipUI internetTipUI;
	public ItemTipUI itemTipUI;
	public PaymentConfirmUI paymentConfirm;
	public LackCoinDiamondUI lackCoinDiamond;
	public PaymentLimitTipUI paymentLimitTipUI;
	public paymentFreeTipUI paymentFreeTipUI;
	public SevenDayRewardUI sevenDayRewardUI;
	
	public GameCenterUI gameCenterUI;
	public IOSGameCenterUI IOSGameCenterUI;
	public InputUI inputUI;
	public ShotLoadingUI shotLoadingUI;
	
	
	public AchievementUI achievementUI;
	public AchievementRewardUI achieveRewardUI;
	public GameObject achieveCompleteTip;
	public GameObject FIFAUI;
	public GameObject Rank360UI;
	public FIFARoleTipUI FIFARoleTipUI;
	
	public GameObject ResurrectionPackageUI;
	/// <summary>
	/// Unity runs Awake before OnEnable on the same object, so showUIList already exists when
	/// OnEnable calls ShowPanel.
	/// </summary>
	void Awake () {
		self = this;
		showUIList = new List<GameObject> ();
	}
	
	/// <summary>
	/// Counterpart of showAchieveCompleteTip. It hides the tip and drops the completed achievement
	/// that the tip displayed.
	/// </summary>
	public void onAchieveTipHideOver () {
		achieveCompleteTip.SetActive (false);
		AchievementManager.self.delectOneCompleteAchieve ();
	}
	public void showAchieveCompleteTip () {
		Debug.Log("showAchieveCompleteTip");
		achieveCompleteTip.SetActive (true);
		// Reads element 0, so completeAchieveList must not be empty. A null name shows as empty
		// text.
		achieveCompleteTip.transform.FindChild ("explainLabel").GetComponent<UILabel> ().text = AchievementManager.self.completeAchieveList [0].name == null ? "" : AchievementManager.self.completeAchieveList [0].name;
		
		// Rewinds every TweenPosition so the tip animates in again each time it is shown.
		TweenPosition[] tw=this.achieveCompleteTip.GetComponents<TweenPosition>();
		foreach(TweenPosition t in tw)
		{
			t.ResetToBeginning ();
			t.enabled=true;
		}
	}
	
	/// <summary>
	/// SendMessage without options requires a receiver, so MainUI is messaged only while it is
	/// active.
	/// </summary>
	public void refreshMainUIActIcon () {
		if (this.MainUI != null && this.MainUI.activeSelf)
			this.MainUI.SendMessage ("refreshIcon");
	}
	
	public GameObject firstUI;
	//挑战
	public GameObject joinChallengeUI;
	public GameObject portraitUI;
	public GameObject choseUI;
	public GameObject challengeRecordUI;
	public GameObject challengeUI;
	public GameObject challengeRewardUI;
	public GameObject rankChangeUI;
	public GameObject singleChoseUI;
	public GameObject challengeNewUI;
	public GameObject vsUI;
	public PetFoodShopUI petFoodShopUI;

	//微信分享
	public GameObject weiXinSHare;

	public GameObject sellPaymentGroup;

	public GameObject roleGiftGroup;
	public GameObject vipGiftGroup;

	public GameObject giftClickUI;

    public TipsUI tipsUI;
		
	public  Object AlertTip;
    public GameObject AlertTipWithPic;
	
	/// <summary>
	/// Sets the camera1 clip just past its end in PingPong mode, so it plays from the end back
	/// toward the start and reverses SwitchToShop. It waits one clip length, stops the animation,
	/// then re-shows MainUI, which ShopBackMain hid.
	/// </summary>
	IEnumerator ShopBackMain_cor() {
		House.GetComponent<UIHouse>().ShowXiongDa();
		UICamera.animation ["camera1"].time = UICamera.animation ["camera1"].length + 0.1f;
		UICamera.animation ["camera1"].wrapMode = WrapMode.PingPong;
		UICamera.animation.Play ("camera1");
		yield return new WaitForSeconds (UICamera.animation ["camera1"].length);
		UICamera.animation.Stop ();
		ShowPanel (MainUI);
	}	

	/// <summary>
	/// The alert is parented under SDKLinkUIManager's transform. Reparenting keeps world scale, so
	/// localScale is reset to 1 afterwards.
	/// </summary>
	public void showAlertTip (string tip, float t = 3.3f) {
		GameObject alert = GameObject.Instantiate (AlertTip) as GameObject;
		alert.GetComponent<AlertItem> ().showTip (tip, t);
		alert.transform.parent = SDKLinkUIManager.instance.transform;
		alert.transform.localScale = new Vector3 (1, 1, 1);
	}

    public void ShowAlertTipWithPic(string str, float t = 3.0f)
    {
        GameObject alert = GameObject.Instantiate(AlertTipWithPic) as GameObject;
        alert.GetComponent<AlertPictItem>().ShowTipWithPic(str, t);

        alert.transform.parent = SDKLinkUIManager.instance.transform;
        alert.transform.localScale = new Vector3(1, 1, 1);
    }
	
	public GameObject UICamera;

	/// <summary>
	/// Only a snapshot: it changes only when SetCurrentPanelName is called.
	/// </summary>
	public string currentPanelName;
	public void SetCurrentPanelName(){
		currentPanelName = getCurrentPanelName ();
	}
	/// <summary>
	/// Returns the name of the most recently listed panel, or an empty string when nothing is
	/// listed.
	/// </summary>
	public string getCurrentPanelName(){
		if (showUIList == null || showUIList.Count == 0)
			return "";
		return showUIList [showUIList.Count - 1].name;
	}
	
	/// <summary>
	/// Holds panels in ShowPanel order with no duplicates. The last entry counts as the top panel.
	/// </summary>
	List<GameObject> showUIList;

    public GameObject superGriftGroup;
    public GameObject VIPPurchasePanel;
    public GameObject VIPShowPanel;

    public GameObject competitionUI;
    public GameObject competitionCountUI;

    public GameObject LimitGiftUI;

	/// <summary>
	/// The loading panel is listed first, so when the guide is also shown it sits above loading.
	/// </summary>
	void OnEnable () {
        ShowPanel(LoadingUI);
		if(PlayerData.self.isGuide)
			ShowPanel(GuideUI);
	}

    public ConditionShowUI conditionShow;
    public ShowTipUI showTipUI;
	public CommonShowTipUI commonShowTipUI;

    public GameObject JewelPanelUI;
    public GameObject JewelShopPanelUI;
    public GameObject JewelResultPanelUI;
    public GameObject LackFragmentPanelUI;
    public GameObject FragmentInfoPanelUI;
    public GameObject JewelGetRewardPanelUI;
    public GameObject HonorUPanelUI;
    public GameObject PushEggPanelUI;
    public GameObject DeathRelayPanleUI;
    public GameObject GuangtouqiangPushPanelUI;
    public GameObject EverydayTaskPanelUI;
    public GameObject CustomerServicePanelUI;
    public GameObject ChristmasGiftPushPanel;
    public GameObject PetPushPanel;
    public GameObject ChristmasRewardPanel;
    public GameObject CUPayMonthlyUI;
    public GameObject RedPacketUI;
    public GameObject RoleLotteryPanel;
    public GameObject ShowGiftBoxPushUI;
    public GameObject ShoesUI;
    public GameObject ShoesGiftUI;

	public void StartGame () {
		House.SetActive(true);
		House.GetComponent<UIHouse>().Reset();
	}

	/// <summary>
	/// A panel already in the list is not moved when shown again. For example, with [Main, Shop],
	/// ShowPanel(Main) leaves Shop on top. Hiding an unlisted panel only deactivates it. In both
	/// cases the active state is set last.
	/// </summary>
	public void ShowPanel (GameObject ui,bool isShow=true) {
		//当前显示窗口
		if (isShow) {
            if (!showUIList.Contains(ui)) {
                showUIList.Add(ui);
            }
		} else {
			showUIList.Remove (ui);
		}
        ui.SetActive(isShow);
	}

    public List<GameObject> showUIListTemp = new List<GameObject>();
	/// <summary>
	/// Copies the active panels into showUIListTemp first, because removing from showUIList inside
	/// its own foreach would throw. Listed panels that are inactive in the hierarchy stay in the
	/// list. The panel whose name matches the literal below is neither removed nor hidden.
	/// </summary>
	public void CloseAllShowPanel() {
	
		showUIListTemp.Clear();
        foreach (GameObject go in showUIList)
        {
            if (go.activeInHierarchy)
            {
                showUIListTemp.Add(go);
            }
        }
		foreach (GameObject go in showUIListTemp) {
			if (showUIList.Contains (go)) {
				if (go.name != "MainPanel20140622") {
					showUIList.Remove (go);
					go.SetActive (false);
				}
			}
				
		}
	}

	/// <summary>
	/// Plays camera1 once from its start, the forward half that ShopBackMain_cor later reverses.
	/// </summary>
	public void SwitchToShop()
	{
		UICamera.animation ["camera1"].wrapMode = WrapMode.Once;
		UICamera.animation ["camera1"].time = 0;
		UICamera.animation.Play ("camera1");
	}

	/// <summary>
	/// MainUI is hidden here and shown again when the coroutine ends.
	/// </summary>
	public void ShopBackMain () {
        ShowPanel(MainUI, false);
		
		StartCoroutine("ShopBackMain_cor");
	}

	/// <summary>
	/// Activates StartGameUI directly rather than through ShowPanel, so it never enters showUIList.
	/// It is skipped while the guide runs.
	/// </summary>
	public void ShowStartGameUI () {
        Debug.Log("ShowStartGameUICheck2");
		if (!PlayerData.self.isGuide) {
            Debug.Log("ShowStartGameUICheck3");
			StartGameUI.SetActive (true);
		}
	}

	/// <summary>
	/// Saves the previous game state before switching to ShopUI, so it can be restored on leaving
	/// the shop.
	/// </summary>
	public void ShowCoinShop () {
		Master.preGameState = Master.gameState;
		Master.gameState = GameState.ShopUI;
        ShowPanel(CoinShopUI, true);
	}

	
	void Update () {
	
		// When only MainUI is listed, or GuideUI then MainUI, Escape also asks the payment SDK to
		// exit. OnClose still goes to the top panel either way. DontRequireReceiver lets panels
		// without OnClose ignore it.
		if (Input.GetKeyDown (KeyCode.Escape)) {
			if (showUIList.Count > 0) {
				if ((showUIList.Count == 1 &&
				    showUIList [0] == self.MainUI) || (showUIList.Count == 2 &&
				                  showUIList [0] == self.GuideUI && showUIList [1] == self.MainUI))
					PaymentManagerDemo.instance.paymentSdk.exitGame();

				showUIList [showUIList.Count - 1].SendMessage ("OnClose", SendMessageOptions.DontRequireReceiver);
			}
		}
	}

    public bool isShowActivityPanel()
    {        
        if (showUIList.Count > 0)
        {
            // Because && binds tighter than ||, this reads as (one panel and it is MainUI) or (two
            // panels, GuideUI then MainUI).
            if (showUIList.Count == 1 &&
                showUIList[0] == self.MainUI || (showUIList.Count == 2 &&
                              showUIList[0] == self.GuideUI && showUIList[1] == self.MainUI))
            {
                return true;
            }
        }
        return false;
    }

    public bool isCanTouchSelect()
    {
        // Assumes at least one panel is listed. With an empty list the index is -1 and throws.
        if (showUIList[showUIList.Count - 1] == this.RoleUI)
            return true;

        return false;
    }

    public void ShowBounce()
    {
        // Started by name. AfterShowBounce waits one second before deciding whether to show a gift
        // panel.
        StartCoroutine("AfterShowBounce");
    }

    public IEnumerator AfterShowBounce()
    {
        Debug.Log("sdafdasgasdga");
        yield return new WaitForSeconds(1);
        Debug.Log("dsdfsfsadf");
        Debug.Log("isShowBounce: " + PlatformSDKManager.instance.aldeniaSdk.isShowBounce);
        Debug.Log("isfirstin: " + PlayerPrefs.GetInt("firstin", 0));
        // Nothing is shown when firstin is still 0 and isFirstShowBounce is false. Otherwise
        // isShowBounce must be true and the SDK's channel check must return false.
        if (PlayerPrefs.GetInt("firstin", 0) == 0 && PlatformSDKManager.instance.aldeniaSdk.isFirstShowBounce == false)
        {
            Debug.Log("notShow");
        }
        else {
            if (PlatformSDKManager.instance.aldeniaSdk.isShowBounce == true)
            {
                if (PlatformSDKManager.instance.aldeniaSdk.IsXiaomi() == false)
                {
                    Debug.Log("not xiaomi------------------------");
                    Debug.Log("show");
                    // Random.Range with ints excludes the maximum, so the value is 0 to 99 and
                    // each branch runs about half the time. The branches differ only in which gift
                    // they try first: roles while some role is locked, VIP while the VIP level is
                    // below 1. If neither condition holds, nothing opens.
                    int randomInt = Random.Range(0, 100);
                    if (randomInt < 50)
                    {
                        if(RoleManager.self.IsUnLockAll() == false)
                            UIManager.self.ShowPanel(UIManager.self.roleGiftGroup);
                        else if (VipManager.instance.getVipLevel() < 1)
                            UIManager.self.ShowPanel(UIManager.self.vipGiftGroup);
                    }
                    else
                    {
                        if (VipManager.instance.getVipLevel() < 1)
                            UIManager.self.ShowPanel(UIManager.self.vipGiftGroup);
                        else if(RoleManager.self.IsUnLockAll() == false)
                            UIManager.self.ShowPanel(UIManager.self.roleGiftGroup);
                    }
                }
            }
        }
    }
}
