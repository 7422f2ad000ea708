/*
 * Super gift panel: both close methods hide it, and BuyParkage starts a payment, sets the buy type
 * to AddSuperGift and hides it.
 */
using UnityEngine;
using NBear.ADS;

public class SuperGiftGroup : MonoBehaviour {

	void OnClose() {
		UIManager.self.ShowPanel(UIManager.self.superGriftGroup, false);
	}
	
	void CloseSuperGift() {
		OnClose();
	}
	
	void BuyParkage()
	{
		PaymentManagerDemo.instance.onPayEquips(18, false);
		PaymentManagerDemo.instance.buyType = BuyType.AddSuperGift;
		UIManager.self.ShowPanel(UIManager.self.superGriftGroup, false);
	}
}
