/*
 * Drives the panel that offers the VIP level one above the player's current level. OnEnable
 * fetches that level's purchase data from VipManager, then Flush writes the title, prompt text and
 * price labels. The purchase button passes the level and price to vipImpl, with BuyVIPResult as
 * the callback. On success the callback closes the panel and shows a tip; otherwise it shows a
 * failure tip.
 */
using UnityEngine;

public class UI_VIPPurchasePanel : MonoBehaviour
{
	public const string Name = "VIPPurchasePanel";
	public UISprite title;
	public UILabel vipMessage;
	public UISprite levelIcon;
	public UILabel getLable;
	public string messageTip;
	public UILabel desPrice;
	public GameObject discountTip;
	public UILabel m_VipBuyPriceLab;
	
	private VIPPurchasePanelMessage message;
	private static UI_VIPPurchasePanel _instance;
	public static UI_VIPPurchasePanel instance {
		get {
			return _instance;
		}
	}
	
	public void OnEnable ()
	{
		discountTip.SetActive (false);
		if (VipManager.instance.vipImpl.isXiaomiChannel ()) {
			desPrice.text = "14元";
		} else {
			desPrice.text = "30元";
		}
		desPrice.text = "";
		// Asks for the current level + 1, so a level-0 player gets level 1's data; message must be
		// set before Flush reads it.
		message = VipManager.instance.getVIPPurchasePanelMessage (VipManager.instance.getVipLevel () + 1);
		Flush ();
	}
	public void Flush ()
	{
		title.spriteName = message.vipNameSpriteName;
		vipMessage.text = messageTip + message.levelName + "？";
		float vipPrice = VipManager.instance.vipImpl.getVipPrice ();
		// With the validate UI, the price goes into the button text and the separate price label
		// is hidden; otherwise the button shows only the buy/get text and the price label shows
		// the price.
		if (VipManager.instance.vipImpl.UseValidateUI ()) {
			getLable.text = vipPrice + "元" + VipManager.instance.vipImpl.GetBuyOrGetText (true);
			m_VipBuyPriceLab.gameObject.SetActive (false);
		} else {
			getLable.text = VipManager.instance.vipImpl.GetBuyOrGetText (false);
			m_VipBuyPriceLab.text = vipPrice + "元";
			m_VipBuyPriceLab.gameObject.SetActive (true);
		}
		
	}
	public void OnClickCloseButton ()
	{
		Debug.Log ("关闭VIPPurchasePanel按钮");
		VipManager.instance.vipImpl.closeVIPPurchasePanel ();

	}
	public void OnClickPurchaseVIPButton ()
	{
		
		Debug.Log ("点击了购买VIP的按钮！");
		VipManager.instance.vipImpl.purchaseVIP (message.levelID, message.price, new CallBack_Void_B (BuyVIPResult), 2);
	}
	public void BuyVIPResult (bool result)
	{
		if (result) {
			VipManager.instance.vipImpl.closeVIPPurchasePanel ();
			VipManager.instance.vipImpl.showTips ("恭喜你升级至：" + VipManager.instance.getVIPNameByLevel (VipManager.instance.getVipLevel ()));
		} else {
			VipManager.instance.vipImpl.showTips ("购买VIP失败！");
		}
	}
	public void OnClose ()
	{
		OnClickCloseButton ();
	}
	
	void Awake ()
	{
		_instance = this;
	}
}
