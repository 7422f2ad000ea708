/*
 * Honor medal panel that lets the player spend coins to raise a medal level or advance the medal
 * rank from Bronze to Silver to Gold. Rank, level, experience and the current HonorData entry all
 * come from AdvancedManager. Refresh rebuilds every label and button from that state after
 * enabling and after each click. While an effect coroutine runs, isClickable locks the buttons and
 * the close actions, so one effect cannot overlap another and coins cannot be spent twice. When
 * the player lacks coins or honor points, a popup offers to buy coins or to go and earn points.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HonorUI : MonoBehaviour {
	
	public static HonorUI instance;
	public UISprite progressSprite;
	public UISprite honorSprite;
	public UILabel combatLabel;
	public UILabel levelLabel;
	public UILabel rankLabel;
	public UILabel coinAddLabel;
	public UILabel scoreAddLabel;
	public UILabel skillDes1;
	public UILabel skillDes2;
	public UILabel skillDes3;
	public UILabel advanceSkillLable;
	public UILabel costCoinLabel;
	public UILabel costCumulationPointLable;
	public UILabel progressLevel;
	public GameObject upgradeButton;
	public GameObject advanveButton;
	public GameObject costInfo;
	public GameObject progress;
	public GameObject upgradeEffect;
	public GameObject bigBlink;
	public GameObject lackCoinUI;
	public UILabel lackCoinLabel;
	public GameObject lackCumulationUI;
    public AudioSource levelMusic;
	public GameObject tip;
	public GameObject advanceShowUI;
	public TweenScale advanceShowUITScale;
	public UILabel showUIRanktitle;
	public UILabel showUIRank;
	public UILabel showUIEffectDes;
	public UISprite showHonorSprite;
	
	/// <summary>
	/// False while an upgrade or advance effect is playing. Click handlers, OnClose and
	/// CloseAdvanceShow return early while it is false.
	/// </summary>
	private bool isClickable = true;
	public UILabel TestjifenLable;
    public UILabel advancedLabel;
	public GameObject beginLabel;
	public UILabel m_BuyBtnLabel;

	/// <summary>
	/// This is the AdvancedManager list itself, assigned in OnEnable, not a copy. It is indexed by
	/// AdvancedManager.honorIndex for costs and bonus values.
	/// </summary>
	private List<HonorData> mHonorDatas = new List<HonorData>();
	/// <summary>
	/// Sprite per medal tier: Refresh uses key 0 for Bronze, 1 for Silver and 2 for Gold.
	/// </summary>
	private Dictionary<int,string> spriteNames = new Dictionary<int, string>{{0,"honor_medal_3"},{1,"honor_medal_2"},{2,"honor_medal_1"}};
	
	public void Awake() {
		instance = this;
	}

    public void OnEnable()
    {
        // Reset on every enable, so a panel closed while locked does not stay locked.
        isClickable = true;
		TestjifenLable.text = "我的荣誉值: " + AdvancedManager.instance.GetPlayerCumulationPoint();
		lackCoinUI.SetActive(false);
		lackCumulationUI.SetActive(false);
		advanceShowUI.SetActive(false);
        // The list is assigned before Refresh, because Refresh indexes it.
        mHonorDatas = AdvancedManager.instance.mHonorDataList;
		upgradeEffect.SetActive(false);
        Refresh();
		// The coin shortage prompt text depends only on whether scriptDefineSymbol matches one
		// specific channel string.
		lackCoinLabel.text = PlatformSDKManager.instance.scriptDefineSymbol == "Channel_YouYouCun" ? "金币不足，花费16元即可获得50000金币，是否确定购买?" : "金币不足，花费15元即可获得50000金币，是否确定购买?";

        // The confirm button's caption depends on whether the SDK uses its validation UI.
        if (PlatformSDKManager.instance.aldeniaSdk.UseValidateUI())
        {
            m_BuyBtnLabel.text = "购买";
        }
        else
        {
            m_BuyBtnLabel.text = "确定";
        }
    }

    /// <summary>
    /// Redraws the whole panel from AdvancedManager state. The default button choice below is then
    /// overridden for the Bronze level 0 case and for Gold.
    /// </summary>
    private void Refresh() {
		advancedLabel.text = "进阶勋章";
		int dataIndex = AdvancedManager.instance.honorIndex;
		// The advance button replaces the upgrade button only at level 9 once IsUpgrade reports
		// true. Otherwise the player keeps upgrading levels.
		if(AdvancedManager.instance.playerRankLevel == 9 && AdvancedManager.instance.IsUpgrade()) {
			advanveButton.SetActive(true);
			upgradeButton.SetActive(false);
		} else {
			advanveButton.SetActive(false);
			upgradeButton.SetActive(true);
		}
		tip.SetActive(true);
		beginLabel.SetActive(false);
        // The default bar fill comes from GetProgressRate. It is overridden to 0 for a Bronze
        // medal not yet obtained and to 1 for Gold.
        progressSprite.fillAmount = AdvancedManager.instance.GetProgressRate();
		switch(AdvancedManager.instance.playerRank) {
		case(PlayerRank.Bronze):
			honorSprite.spriteName = spriteNames[0];
            // Bronze at level 0 means no medal has been obtained yet. The panel then offers
            // "obtain" through the advance button and hides the skill descriptions and level text.
            if (AdvancedManager.instance.playerRankLevel == 0)
            {//没升级
				beginLabel.SetActive(true);
                // Bonus fractions are shown as percentages, for example a coinAdd of 0.05 becomes
                // "5%".
                coinAddLabel.text = mHonorDatas[dataIndex].coinAdd * 100 + "%";
                scoreAddLabel.text = mHonorDatas[dataIndex].scoreAdd * 100 + "%";
                skillDes1.gameObject.SetActive(false);
                skillDes2.gameObject.SetActive(false);
                skillDes3.gameObject.SetActive(false);
                advanceSkillLable.gameObject.SetActive(false);
                advanceSkillLable.text = "进阶: " + AdvancedManager.instance.skillDes[0];
				advancedLabel.text = "获得勋章";
				advanveButton.SetActive(true);
				upgradeButton.SetActive(false);
				progress.SetActive(false);
				combatLabel.text = "战斗   " + AdvancedManager.instance.GetRankBaseCombat(PlayerRank.Bronze);
				rankLabel.text = "青铜";
				costCoinLabel.text = mHonorDatas[dataIndex].needCoin + "金币";
				costCumulationPointLable.text = mHonorDatas[dataIndex].needCumulationPoint + "荣誉";
				costInfo.SetActive(true);
				progress.SetActive(true);
				progressLevel.text = "";
				tip.SetActive(false);
		        progressSprite.fillAmount = 0;            
            }
            else
            {
                coinAddLabel.text = mHonorDatas[dataIndex].coinAdd * 100 + "%";
                scoreAddLabel.text = mHonorDatas[dataIndex].scoreAdd * 100 + "%";
                // An obtained Bronze medal previews the next advance skill, skillDes[1], and shows
                // only the first skill description.
                advanceSkillLable.text = "进阶: " + AdvancedManager.instance.skillDes[1];
				progress.SetActive(true);
                skillDes1.gameObject.SetActive(true);
                skillDes2.gameObject.SetActive(false);
                skillDes3.gameObject.SetActive(false);
                advanceSkillLable.gameObject.SetActive(true);
                progressLevel.text = AdvancedManager.instance.playerRankLevel + "级";
				combatLabel.text = "战斗   " + AdvancedManager.instance.GetRankBaseCombat(PlayerRank.Bronze);
				rankLabel.text = "青铜";
				costCoinLabel.text = mHonorDatas[dataIndex].needCoin + "金币";
				costCumulationPointLable.text = mHonorDatas[dataIndex].needCumulationPoint + "荣誉";
            }
			break;
		case(PlayerRank.Silver):
            honorSprite.spriteName = spriteNames[1];
			// The level text is hidden at Silver level 0 and shown from level 1 upward.
			if(AdvancedManager.instance.playerRankLevel == 0) {
				progressLevel.gameObject.SetActive(false);
			} else {
				progressLevel.gameObject.SetActive(true);
			}
            coinAddLabel.text = mHonorDatas[dataIndex].coinAdd * 100 + "%";
            scoreAddLabel.text = mHonorDatas[dataIndex].scoreAdd * 100 + "%";
            advanceSkillLable.text = "进阶: " + AdvancedManager.instance.skillDes[2];
            skillDes1.gameObject.SetActive(true);
            skillDes2.gameObject.SetActive(true);
            skillDes3.gameObject.SetActive(false);
            progressLevel.text = AdvancedManager.instance.playerRankLevel + "级";
			combatLabel.text = "战斗   " + AdvancedManager.instance.GetRankBaseCombat(PlayerRank.Bronze);
			rankLabel.text = "白银";
			costCoinLabel.text = mHonorDatas[dataIndex].needCoin + "金币";
			costCumulationPointLable.text = mHonorDatas[dataIndex].needCumulationPoint + "荣誉";
			break;
		// Gold is the final tier: both buttons and the cost info are hidden, and the bar is shown
		// full with a max-level label.
		case(PlayerRank.Gold):
			honorSprite.spriteName = spriteNames[2];
            coinAddLabel.text = mHonorDatas[dataIndex].coinAdd * 100 + "%";
            scoreAddLabel.text = mHonorDatas[dataIndex].scoreAdd * 100 + "%";
            advanceSkillLable.gameObject.SetActive(false);
            skillDes1.gameObject.SetActive(true);
            skillDes2.gameObject.SetActive(true);
            skillDes3.gameObject.SetActive(true);
			combatLabel.text = "战斗   " + AdvancedManager.instance.GetRankBaseCombat(PlayerRank.Gold);
			rankLabel.text = "黄金";
			costCoinLabel.text = mHonorDatas[dataIndex].needCoin + "金币";
			costCumulationPointLable.text = mHonorDatas[dataIndex].needCumulationPoint + "荣誉";
			advanveButton.SetActive(false);
			upgradeButton.SetActive(false);
			costInfo.SetActive(false);
			progress.SetActive(true);
			progressLevel.text = "满级";
			tip.SetActive(false);
    		progressSprite.fillAmount = 1;            
			break;
        }
    }

	/// <summary>
	/// Clears isFromRoleUI whenever the panel is disabled, so that flag only affects the
	/// lack-of-points popup during one visit.
	/// </summary>
	public void OnDisable() {
		AdvancedManager.instance.isFromRoleUI = false;
	}
	
    /// <summary>
    /// Spends coins for one step. If AdvancedManager.IsUpgrade is true, the level rises by one and
    /// experience resets to 0. Otherwise only the experience count rises by one.
    /// </summary>
    public void OnClickUpgradeButton()
    {
        if (!isClickable) return;
		int ran = Random.Range(0, 100);
        // Both the coin cost and the honor-point requirement of the current HonorData entry must
        // be met. Only coins are deducted here.
        if (PlayerData.Coin >= mHonorDatas[AdvancedManager.instance.honorIndex].needCoin && AdvancedManager.instance.GetPlayerCumulationPoint() >= mHonorDatas[AdvancedManager.instance.honorIndex].needCumulationPoint)
        {
            PlayerData.self.AddCoin(-mHonorDatas[AdvancedManager.instance.honorIndex].needCoin);
            int currLevel;
            if (AdvancedManager.instance.IsUpgrade())
            {
                 currLevel = AdvancedManager.instance.GetPlayerRankLevel();
                AdvancedManager.instance.SetPlayerRankLevel(currLevel + 1);
                // SetPlayerRankData is called after the new level is stored, so it works from the
                // raised level.
                AdvancedManager.instance.SetPlayerRankData();
                AdvancedManager.instance.SetExpCount(0);
            }
            else
            {
                 currLevel = AdvancedManager.instance.GetExpCount();
                AdvancedManager.instance.SetExpCount(currLevel + 1);
            }
			SendLogManager.instance.SendCostLog(520, mHonorDatas[AdvancedManager.instance.honorIndex].needCoin, CostType.Coin, 0, 520);
			// The lock is set before the effect starts and is cleared by StartUpgradeEffect after
			// 0.5 seconds.
			isClickable = false;
			StartCoroutine(StartUpgradeEffect());
        }
		else if(PlayerData.Coin < mHonorDatas[AdvancedManager.instance.honorIndex].needCoin)
		{
			UIManager.self.showAlertTip("金币不足", 0.5f);
			lackCoinUI.SetActive(true);
		}
		else if(AdvancedManager.instance.GetPlayerCumulationPoint() < mHonorDatas[AdvancedManager.instance.honorIndex].needCumulationPoint) {
			lackCumulationUI.SetActive(true);
		}
        // Refresh runs on every path once the click passes the lock check, including the failure
        // paths.
        Refresh();
    }

	/// <summary>
	/// Logs the successful upgrade, plays the level sound and shows the upgrade effect for 0.5
	/// seconds, then unlocks the panel.
	/// </summary>
	IEnumerator StartUpgradeEffect() {
		SendLogManager.instance.SendPageLog(2, "荣誉勋章", "升级勋章", "升级成功次数");
        levelMusic.Play();
		upgradeEffect.SetActive(true);
		yield return new WaitForSeconds(0.5f);
		upgradeEffect.SetActive(false);
		isClickable = true;
	}
	
    /// <summary>
    /// Advances the medal for the same coin and point conditions as an upgrade. It always raises
    /// the rank level by one and resets experience to 0.
    /// </summary>
    public void OnClickAdvanceButton()
    {
        if (!isClickable) return;
        if (PlayerData.Coin >= mHonorDatas[AdvancedManager.instance.honorIndex].needCoin && AdvancedManager.instance.GetPlayerCumulationPoint() >= mHonorDatas[AdvancedManager.instance.honorIndex].needCumulationPoint)
        {isClickable = false;
			// This must run before SetPlayerRankLevel, because SetAdvanceShowUIData picks the
			// medal to announce from the rank and level held before the advance.
			SetAdvanceShowUIData();
            PlayerData.self.AddCoin(-mHonorDatas[AdvancedManager.instance.honorIndex].needCoin);
            int currLevel = AdvancedManager.instance.GetPlayerRankLevel();
            AdvancedManager.instance.SetPlayerRankLevel(currLevel + 1);
            AdvancedManager.instance.SetPlayerRankData();
            AdvancedManager.instance.SetExpCount(0);
			SendLogManager.instance.SendCostLog(521, mHonorDatas[AdvancedManager.instance.honorIndex].needCoin, CostType.Coin, 0, 521);
			// The lock stays on for the whole 4 seconds of StartAdvanceEffect (0.5 for the blink,
			// then 3.5 for the reveal).
			StartCoroutine(StartAdvanceEffect());
        }
		else if(PlayerData.Coin < mHonorDatas[AdvancedManager.instance.honorIndex].needCoin)
		{
			UIManager.self.showAlertTip("金币不足", 0.5f);
			lackCoinUI.SetActive(true);
		}
		else if(AdvancedManager.instance.GetPlayerCumulationPoint() < mHonorDatas[AdvancedManager.instance.honorIndex].needCumulationPoint) {
			lackCumulationUI.SetActive(true);
		}
        Refresh();
    }
	
	IEnumerator StartAdvanceEffect() {
		SendLogManager.instance.SendPageLog(1, "荣誉勋章", "进阶成功", "进阶成功次数");
		// The blink copy is parented to this panel at local origin and destroyed after 0.5
		// seconds.
		GameObject blink = (GameObject)Instantiate(bigBlink);
		blink.transform.parent = transform;
		blink.transform.localPosition = new Vector3(0,0,0);
		yield return new WaitForSeconds(0.5f);
		Destroy(blink);
		advanceShowUI.SetActive(true);
		// The tween is reset first, so the scale animation replays from its start on every
		// advance.
		advanceShowUITScale.ResetToBeginning();
		advanceShowUITScale.Play();
		yield return new WaitForSeconds(3.5f);
		isClickable = true;
	}
    
	/// <summary>
	/// Maps the pre-advance state to the medal being earned. Bronze level 0 announces Bronze,
	/// Bronze above level 0 announces Silver, and Silver announces Gold. Any other state leaves the
	/// previous texts in place.
	/// </summary>
	private void SetAdvanceShowUIData() {
		if(AdvancedManager.instance.playerRank == PlayerRank.Bronze && AdvancedManager.instance.playerRankLevel == 0) {
			showHonorSprite.spriteName = spriteNames[0];
			showUIRanktitle.text = "恭喜您获得青铜勋章";
			showUIEffectDes.text = "永久获得开场飞行效果";
		} else if(AdvancedManager.instance.playerRank == PlayerRank.Bronze && AdvancedManager.instance.playerRankLevel != 0) {
			showHonorSprite.spriteName = spriteNames[1];
			showUIRanktitle.text = "恭喜您获得白银勋章";
			showUIEffectDes.text = "永久获得开场护盾效果";            
		} else if(AdvancedManager.instance.playerRank == PlayerRank.Silver) {
			showHonorSprite.spriteName = spriteNames[2];
			showUIRanktitle.text = "恭喜您获得黄金勋章";
			showUIEffectDes.text = "永久获得双倍金币效果";            
		}
	}
    
	/// <summary>
	/// Closing is refused while an effect is playing.
	/// </summary>
	public void OnClose() {
		if(!isClickable) return;
        UIManager.self.ShowPanel(gameObject, false);
    }
	
	/// <summary>
	/// The reveal can't be dismissed until the 3.5 second wait in StartAdvanceEffect has unlocked
	/// the panel.
	/// </summary>
	public void CloseAdvanceShow() {
		if(!isClickable) return;
		advanceShowUI.SetActive(false);
	}
	
	private void CreateBigBlink() {
	}
	
	public void OnClickLackCoinSure() {
		lackCoinUI.SetActive(false);
		// Confirming the coin shortage popup opens the drawCoin purchase through the payment
		// manager.
		PaymentManagerDemo.instance.onPayEquips((int)PayType.drawCoin, false);
	}
	
	public void OnClickLackCoinCancel() {
		lackCoinUI.SetActive(false);
	}
	
	public void OnClickLackjifenSure() {
		// When the panel was opened from RoleUI, confirming the popup clears the flag, closes the
		// panel and sends the player through MainUI to the challenge screen. Otherwise it only
		// closes the panel.
		if(AdvancedManager.instance.isFromRoleUI) {
			AdvancedManager.instance.isFromRoleUI = false;
			lackCumulationUI.SetActive(false);
			UIManager.self.ShowPanel(UIManager.self.HonorUPanelUI, false);
			MainUI.self.OnShopBack();
			MainUI.self.OnChallengeClick();
		} else {
			lackCumulationUI.SetActive(false);
			UIManager.self.ShowPanel(UIManager.self.HonorUPanelUI, false);
		}
	}
	
	public void OnClickLakcjifenCancel() {
		lackCumulationUI.SetActive(false);
	}
}
