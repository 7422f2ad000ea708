/*
 * Pre-run panel that decides how a run opens. OnEnable checks rank first: Free rank with a nonzero
 * level, Silver and Gold apply their perks, start flying at once and hide the panel. Everyone else
 * gets per-run stats reset and then either an automatic start flight (by role, fairy or auto-fly
 * setting) or the fly button. Update hides the panel after showTime seconds in START, and OnFly
 * spends one start flyer or opens the prop shop.
 */
using UnityEngine;

public class StartGameUI : MonoBehaviour {
	/// <summary>
	/// Seconds the panel stays up during START before Update hides it; static, so every instance
	/// shares it.
	/// </summary>
	public static float showTime = 3;
	public bool isActive = true;
	public static StartGameUI self;
	private float upTime = 0;
	public UILabel doubleCoinNum;
	public UILabel flyerNum;
	public GameObject flyButton;
	public GameObject doubleCoinBtn;
	public Camera nguiCamera;
	private void Start () {
		self = this;
	}

    void OnDisable()
    {
        NotifyUseOutFit(false);
    }

    private void NotifyUseOutFit(bool show = false) 
    {
        // Only when scriptDefineSymbol matches this one channel value is the button reported to
        // the channel SDK.
        if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV")
        {
            Debug.Log("OnGameStartEnable");
            Vector3 flyBtnScreenPosition = nguiCamera.WorldToScreenPoint(flyButton.transform.position);
            Debug.Log("flyBtnScreenPosition: " + flyBtnScreenPosition);
            PlatformSDKManager.instance.channelSDK.notifyUseOutfit("flyButton", "flyButton",
                flyBtnScreenPosition.x, Screen.height - flyBtnScreenPosition.y, 50, 50, show);
        }
    }

	void OnEnable() {
		if (AdvancedManager.instance.playerRank == PlayerRank.Free && AdvancedManager.instance.playerRankLevel != 0) {
			BearUIManager.getInstance().mInf.StartFly(50, 40, PropManager.self.GetStartFlyerTime(), 3);
			UIManager.self.ShowPanel(UIManager.self.StartGameUI, false);
		} else if (AdvancedManager.instance.playerRank == PlayerRank.Silver) {
			// Silver and Gold both set the helmet flags; Gold also turns on double coins for the
			// run.
			PropManager.self.isHelmet = true;	
			PropManager.self.isFreeHamlet = true;
			BearUIManager.getInstance().mInf.StartFly(50, 40, PropManager.self.GetStartFlyerTime(), 3);
			UIManager.self.ShowPanel(UIManager.self.StartGameUI, false);
		} else if (AdvancedManager.instance.playerRank == PlayerRank.Gold) {
			PropManager.self.isPlaytimeDoubleCoin = true;
			PropManager.self.isHelmet = true;	
			PropManager.self.isFreeHamlet = true;
			BearUIManager.getInstance().mInf.StartFly(50, 40, PropManager.self.GetStartFlyerTime(), 3);
			UIManager.self.ShowPanel(UIManager.self.StartGameUI, false);
		} else {
			Debug.Log("StartGameuiOnEnableCheck4");
            if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
			{
				// Rank PK mode rebuilds its per-run prop limits from the first five initData
				// entries.
				Rank360PropInfo.self.InitRank360PropInfo(
					Rank360PropInfo.self.initData[0],
					Rank360PropInfo.self.initData[1],
					Rank360PropInfo.self.initData[2],
					Rank360PropInfo.self.initData[3],
					Rank360PropInfo.self.initData[4]
				);
			}
			
			PlayerData.self.SetBeforeItemsNum();//保存	上一局道具数量
            PlayerData.self.InitUseItemsNum();//初始化使用道具数量
			Debug.Log("InitUseItemsNum");
			PlayerData.self.InitGameDistances();//初始化飞行距离统计
			System.TimeSpan ts = System.DateTime.Now - System.DateTime.Parse("2014-01-01");
			// Seconds since a fixed reference instant, truncated to int.
			PlayerData.self.gameStartTimeSpan = (int)ts.TotalSeconds;
			flyButton.SetActive(true);
			// Restarting the timer here makes the auto-hide in Update count from this enable.
			upTime = 0;
			// These roles and the fairy flag start flying without spending a start flyer.
			if (RoleManager.self.isMonkeyKing() || RoleManager.self.isGuangtouqiang()) {
				flyButton.SetActive(false);
				MusicManager.self.PlayFly();
				BearUIManager.getInstance().mInf.StartFly(50, 40, PropManager.self.GetStartFlyerTime(), 2);
			} else if (FairyManager.self.isFly) {
				flyButton.SetActive(false);
				MusicManager.self.PlayFly();
				BearUIManager.getInstance().mInf.StartFly(50, 40, PropManager.self.GetStartFlyerTime(), 3);
			} else if (PropManager.self.isFlyAuto && PropManager.self.GetPropNum(PropType.STARTFLYER) > 0) {
                if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
                {
                    if (Rank360PropInfo.self.haveStartFlyerTime <= 0)
                    {
                        UIManager.self.showAlertTip("开场飞行每局限制使用10次", 3.3f);
                        // Returning here leaves the fly button active and skips the channel
                        // notification.
                        return;
                    }
                    Rank360PropInfo.self.haveStartFlyerTime--;
                }
			PlayerData.self.useStartFlyerNum++;
			PropManager.self.AddPropNum(PropType.STARTFLYER, -1);
			MusicManager.self.PlayFly();
			PlayerData.self.UseItem(ItemType.FLYER, 1);
			BearUIManager.getInstance().mInf.StartFly(50, 40, PropManager.self.GetStartFlyerTime(), 3);
				PlatformSDKManager.instance.useItem(12);
				if (!PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
				{
					AchievementManager.self.useItem();
				}
				flyButton.SetActive(false);
				NotifyUseOutFit(false);
			} else {
				// No automatic flight happened, so the fly button stays visible and is reported as
				// shown.
				NotifyUseOutFit(true);

			}
		}
	}
	
	void Update () {
		if (Master.gameState == GameState.START) {
			flyerNum.text = PropManager.self.GetPropNum(PropType.STARTFLYER).ToString();
			upTime += Time.deltaTime;
			// For example, with showTime 3 the panel hides on the first frame after 3 seconds in
			// START.
			if (upTime > showTime) UIManager.self.ShowPanel(UIManager.self.StartGameUI, false);
		}
	}
	
	void OnFly() {
        // Same spending steps as the auto-fly branch of OnEnable; the rank PK limit is checked
        // before any count changes.
        if (PropManager.self.GetPropNum(PropType.STARTFLYER) > 0)
        {
            if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
            {
                if (Rank360PropInfo.self.haveStartFlyerTime <= 0)
                {
                    UIManager.self.showAlertTip("开场飞行每局限制使用10次", 3.3f);
                    return;
                }
                Rank360PropInfo.self.haveStartFlyerTime--;
            }
            PlayerData.self.useStartFlyerNum++;
			PropManager.self.AddPropNum(PropType.STARTFLYER, -1);
			MusicManager.self.PlayFly();
			PlayerData.self.UseItem(ItemType.FLYER, 1);
			BearUIManager.getInstance().mInf.StartFly(50, 40, PropManager.self.GetStartFlyerTime(), 3);
            PlatformSDKManager.instance.useItem(12);
            if (!PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
            {
                AchievementManager.self.useItem();
            }
			flyButton.SetActive(false);
			NotifyUseOutFit(false);
		} else {
			// The current state is kept in preGameState before switching to CHARGE and opening the
			// prop shop.
			Master.preGameState = Master.gameState;
			Master.gameState = GameState.CHARGE;
			PlayerData.self.openPropShop();
		}
	}

	void OnDouble() {
		// Without a super coin nothing happens and the button stays.
		if (PropManager.self.GetPropNum(PropType.SUPERCOIN) > 0) {
			PlayerData.self.UseItem(ItemType.SUPERCOIN, 1);
			PropManager.self.StartPlayTimeDoubleCoin();
			doubleCoinBtn.SetActive(false);
		}
	}
}
