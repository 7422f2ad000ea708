/*
 * Shop panel for two fixed pet-food packs, honey and apple. Start swaps in the TencentTV
 * backgrounds on that channel and fills the price and quantity labels from the payment tables.
 * show picks the pack art and opens the panel. A purchase click stores the chosen pack in chargeId
 * and sends payment to either TencentTVPay or PaymentManagerDemo. onBuySuccess then reads chargeId
 * to add 60 of the matching food. Update redraws the owned counts every frame, so they follow any
 * change to the stored totals.
 */
using UnityEngine;

public class PetFoodShopUI : MonoBehaviour {
	/// <summary>
	/// The small-charge click sets this to 1 and the big one to 2. onBuySuccess treats 1 as honey
	/// and any other value, including the starting 0, as apple.
	/// </summary>
	private int chargeId=0;
	private int type=0;
	public UILabel[] foodlabelSp;
	public UISprite foodIcon;
	public UILabel ownCountLabel;
	public GameObject[] singleBgs;
	public GameObject[] tencentTVBgs;
	public UILabel ownHoneyNum;
	public UILabel ownAppleNum;
	public UILabel num1;
	public UILabel num2;
	public UILabel price1;
	public UILabel price2;
	void Start(){
		if(PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV"){
			SetTencentTVUI();
		}
		setLabelInfo();
	}
	private void setLabelInfo(){
		BuyItem honeyItemTmp = PaymentManagerDemo.instance.getBuyItem(ChargeItemEnum.购买60蜂蜜);
		ChargeItem honeyitemChargeTmp=null;
		// Real-money items get the first suffix and every other cost type gets the second.
		price1.text = honeyItemTmp.getPrice1()+(honeyItemTmp.getCostType1()==BuyCostType.Real?"元":"钻石");
		if(honeyItemTmp.getCostType1()==BuyCostType.Real){
			honeyitemChargeTmp = PaymentManagerDemo.instance.getChargeItem(honeyItemTmp.chargeId);
			// The quantity is the second '_'-separated field of the charge award, so an award of
			// "1_60" shows "x60". For non-real cost types, num1 keeps its scene text.
			num1.text = "x"+honeyitemChargeTmp.chargeAward.Split ('_')[1];
		}
		BuyItem applenItemTmp = PaymentManagerDemo.instance.getBuyItem(ChargeItemEnum.购买60苹果);
		price2.text = applenItemTmp.getPrice1()+(applenItemTmp.getCostType1()==BuyCostType.Real?"元":"钻石");
		if(applenItemTmp.getCostType1()==BuyCostType.Real){
			honeyitemChargeTmp = PaymentManagerDemo.instance.getChargeItem(applenItemTmp.chargeId);
			num2.text = "x"+honeyitemChargeTmp.chargeAward.Split ('_')[1];
		}
	}
	private void SetTencentTVUI(){
		// tencentTVBgs is indexed with the same i, so it needs at least as many entries as
		// singleBgs.
		for (int i = 0; i < singleBgs.Length; i++) {
			singleBgs[i].SetActive(false);
			tencentTVBgs[i].SetActive(true);
		}
	}

	public void onBuySuccess(){
		// Each pack adds 60 to the stored total, and chargeId 1 (the small charge) means honey.
		if(chargeId==1){
			ItemDropMgr.SetFoodHoney(ItemDropMgr.GetFoodHoney()+60);
		}else{
			ItemDropMgr.SetFoodApple(ItemDropMgr.GetFoodApple()+60);
		}
	}
	public void onBigChargeClick(){
		chargeId = 2;
		if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV"){
			TencentTVPay.self.PetFoodBigCharge();
		}else{
			PaymentManagerDemo.instance.onPayEquips(31, false);
		}
	}
	public void onSmallChargeClick(){
		chargeId = 1;
		if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV"){
			TencentTVPay.self.PetFoodSmallCharge();
		}else{
			PaymentManagerDemo.instance.onPayEquips(30, false);
		}
	}
	/// <summary>
	/// Type 1 sets every foodlabelSp entry and the icon for apple, and type 2 sets them for honey.
	/// Any other value leaves them unchanged but still opens the panel.
	/// </summary>
	public void show(int _type){
		type = _type;
		if(type==1){
			foreach(UILabel temp in foodlabelSp){
				temp.text = "苹果礼包";
			}
			foodIcon.spriteName = "pingguo";
		}else if(type==2){
			foreach(UILabel temp in foodlabelSp){
				temp.text = "蜂蜜礼包";
			}
			foodIcon.spriteName = "fengmiguan";
		}
		UIManager.self.ShowPanel(UIManager.self.petFoodShopUI.gameObject, true);
	}
	private void OnClose(){
		UIManager.self.ShowPanel(UIManager.self.petFoodShopUI.gameObject,false);
	}
	void Update(){
		ownHoneyNum.text = "x"+ItemDropMgr.GetFoodHoney();
		ownAppleNum.text = "x"+ItemDropMgr.GetFoodApple();
	}
}
