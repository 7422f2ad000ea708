/*
 * Shows the benefits of one VIP level and either claims today's reward or buys the next level.
 * OnEnable picks the player's level, or 1 for non-VIP players. Flush then loads that level's
 * display data, fills the reward slots and privilege lines, and chooses between a claim label and
 * a price label. The reward button compares the player's level with the level on show: equal means
 * a daily claim through VipManager, otherwise a purchase of level + 1. The purchase callback
 * refreshes the panel at the new level.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_VIPShowPanel : MonoBehaviour
{
	public const string Name = "VIPShowPanel";
	public Transform FinalLevelPanel;
	public UISprite  middleButton;
	public List<VIPRewardItem> vipRewardItems;
	public List<VIPPrivilage> vipPrivilages;
	public UISprite vipName;
	public UISprite getRewardButton;
	public UILabel getRewardlabel;
	public UILabel buyPriceTip;
	public UILabel priceTip;
	public GameObject discountTip;
	
	private VIPPanelShowMessage  message;
	
	private int nowShowLevel;
	
	private Vector3[] buttonPosition;
	
	public UILabel m_VipBuyPriceLab;
	
	private static UI_VIPShowPanel _instance;
	public static UI_VIPShowPanel instance {
		get {
			return _instance;
		}
	}
	/// <summary>
	/// Entry type passed as the last argument of purchaseVIP from this panel; it is public and
	/// static, so other code can set it before the button is pressed.
	/// </summary>
	public static int chargeUI_From_Type=1;
	void OnEnable ()
	{
		discountTip.SetActive (false);
		if (VipManager.instance.vipImpl.isXiaomiChannel ()) {
			priceTip.text = "花费14元即可获得黄金vip";
		} else {
			priceTip.text = "花费30元即可获得黄金vip";
		}    
		int level = VipManager.instance.getVipLevel () > 0 ? VipManager.instance.getVipLevel () : 1;
		Flush (level);
			
	}
	public void Flush (int level)
	{
		message = VipManager.instance.getVIPShowMessage (level);
		// nowShowLevel comes from the message, not the argument, so a request for level 0 is
		// stored as 1 because getVIPShowMessage raises it.
		nowShowLevel = message.levelID;
		UpdateVIPTopUI ();
		UpdatePrivilage ();
		UpdateOtherMessage ();
		buyPriceTip.gameObject.SetActive (false);
		// Any VIP level shows the claim text; only non-VIP players see a price, split by the
		// validate UI as on the purchase panel.
		if (VipManager.instance.getVipLevel () > 0) {
			getRewardlabel.text = "领取";
			priceTip.gameObject.SetActive (false);
			discountTip.gameObject.SetActive (false);
		} else {
			float vipPrice = VipManager.instance.vipImpl.getVipPrice ();
			if (VipManager.instance.vipImpl.UseValidateUI ()) {
				getRewardlabel.text = vipPrice + "元" + VipManager.instance.vipImpl.GetBuyOrGetText (true);
				m_VipBuyPriceLab.gameObject.SetActive (false);
			} else {
				getRewardlabel.text = VipManager.instance.vipImpl.GetBuyOrGetText (false);	
				m_VipBuyPriceLab.text = vipPrice + "元";
				m_VipBuyPriceLab.gameObject.SetActive (true);
			}    
		}
	}
	private void UpdateVIPTopUI ()
	{
		int index = VipManager.instance.getVipLevel ();
	}
	
	private void UpdatePrivilage ()
	{
		int i = 0;
		// Slot i shows reward i when one exists and is hidden otherwise, so spare slots disappear
		// and rewards beyond the slot count go unshown.
		while (i < vipRewardItems.Count) {
			if (message.dailyRewards.Count > i) {
				vipRewardItems [i].item.SetActive (true);
				vipRewardItems [i].number.text ="X" +  message.dailyRewards [i].count;
				vipRewardItems [i].sprite.spriteName = message.dailyRewards [i].spriteName;
	
			} else {
				vipRewardItems [i].item.SetActive (false);
			}
			i++;
		}
		i = 0;
		while (i < vipPrivilages.Count) {
			if (message.showMessages.Count > i) {
				vipPrivilages [i].item.SetActive (true);
				vipPrivilages [i].message.text = message.showMessages [i];
			} else {
				vipPrivilages [i].item.SetActive (false);
			}
			i++;
		}    
        
	
	}

	private void UpdateOtherMessage ()
	{
		vipName.spriteName = message.vipNameSpriteName;

	}
       

	public void OnGetRewardButton ()
	{
		// Example: a level-2 player viewing level 2 claims; a level-0 player viewing level 1 buys
		// level 1.
		if (VipManager.instance.getVipLevel () == nowShowLevel) {
			getTodayVIPReward ();
		} else {
			VIPPurchasePanelMessage vipMessage = VipManager.instance.getVIPPurchasePanelMessage (VipManager.instance.getVipLevel () + 1);
			VipManager.instance.vipImpl.purchaseVIP (vipMessage.levelID, vipMessage.price, new CallBack_Void_B (BuyVIPResult),chargeUI_From_Type);
		}
	}
	public void BuyVIPResult (bool result)
	{
		if (result) {
			// Redraws at the new level, so the button switches to the claim text.
			instance.Flush (VipManager.instance.getVipLevel ());
			VipManager.instance.vipImpl.showTips ("恭喜你升级至：" + VipManager.instance.getVIPNameByLevel (VipManager.instance.getVipLevel ()));
		} else {
			VipManager.instance.vipImpl.showTips ("购买VIP失败！");
		}
	}
	
	private void getTodayVIPReward ()
	{
		if (VipManager.instance.isTodayCanGetDailyReward ()) {
			string message = VipManager.instance.getDailyReward ();
            VipManager.instance.vipImpl.showAlertTips(message);
		} else {
			VipManager.instance.vipImpl.showTips ("今日的VIP奖励已经领取过了！");
		}
	}
	private void OnClose ()
	{
		OnCloseButton ();
	}

	public void OnCloseButton ()
	{
		VipManager.instance.vipImpl.closeVIPShowPanel ();
	}

       
	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake ()
	{
		_instance = this;
		// Two fixed positions, 180 units left and right of centre.
		buttonPosition = new Vector3[2];
		buttonPosition [0] = new Vector3 (-180, 0, 0);
		buttonPosition [1] = new Vector3 (180, 0, 0);
		
	}
}
