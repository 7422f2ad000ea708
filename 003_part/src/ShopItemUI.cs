/*
 * Shows one coin shop entry and starts a purchase when it is clicked. setData fills the labels
 * from a ShopItem and the matching ChargeItem price, onClick refuses items already bought once,
 * and only a few charge ids have a detail message.
 */
using UnityEngine;

public class ShopItemUI : MonoBehaviour
{
	
	public UILabel title;

	public UILabel des;

	public UILabel price;

	public UISprite sp;

	ShopItem itemData;
	public void onClick()
	{
		// Treats the item as already bought only when both the SDK and CoinShopUI report a single
		// buy for this charge id.
		if(PlatformSDKManager.instance.aldeniaSdk.IsPayOnce(itemData.chargeId.ToString ())&&CoinShopUI.self.IsBuyOnce(itemData.chargeId))
		{
			UIManager.self.showAlertTip ("已购买", 3.3f);
			return;
		}
		else
		{
			Debug.Log ("itemData.chargeId:"+itemData.chargeId);
			// Sets the purchase source before starting the payment, so the payment side sees this
			// as a coin shop buy.
			PaymentManagerDemo.instance.buyFromType = BuyFromType.CoinShop;
			PaymentManagerDemo.instance.onPayEquips(itemData.chargeId, false);
		}

	}

	/// <summary>
	/// 道具详细信息
	/// </summary>
	public void OnClickItemMessage(){

		if(!IsShowItemMessage()) return;

		string message = GetItemMessage ();
		UIManager.self.showAlertTip (message, 2f);
	}

	string GetItemMessage(){

		// Maps charge ids onto itemMessage from 37 upward: 37 gives 0, 39 gives 2 and 40 gives 3.
		int index = itemData.chargeId - 36 - 1;
		return CoinShopUI.self.itemMessage[index];
	}

	bool IsShowItemMessage(){
		if (itemData.chargeId == 37||
		    itemData.chargeId == 39||
		    itemData.chargeId == 40)
			return true;
		else
			return false;
	}
	
	public void setData(ShopItem data)
	{
		itemData = data;
		ChargeItem ci = PaymentManagerDemo.instance.getChargeItem(itemData.chargeId);
		if(ci!=null)
		{
			// A price found in the payment config replaces the item's own price text.
			itemData.chargePriceDes = ci.price+" 元";
		}
		if (itemData != null)
		{
			title.text = itemData.titleDes;
			// On one channel, the titles for charge ids 26 and 32 are replaced with fixed discount
			// labels.
			if(PlatformSDKManager.instance.aldeniaSdk.IsSpecifyChannel("2000000") && ci!=null)
			{
				if(ci.chargeId==26){
					title.text="8折";
				}else if(ci.chargeId==32){
					title.text="6折";
				}
			}
			des.text = itemData.chargeDes;
			price.text = itemData.chargePriceDes;
			sp.spriteName = itemData.spriteName;
		}
	}
}
