/*
 * Popup whose buy button starts payment 17, sets the buy type and hides the main-screen button; an
 * empty click closes it.
 */
using UnityEngine;

public class SellPaymentGroup : MonoBehaviour {
	void onSellPaymentClick() {
		PaymentManagerDemo.instance.onPayEquips(17, false);
		PaymentManagerDemo.instance.buyType = BuyType.AddSellPayment;
		MainUI.self.sellpaymentBtn.SetActive(false);
	}
	void onEmptyClick() {
		OnClose();
	}

	void OnClose ()
	{
		UIManager.self.ShowPanel(UIManager.self.sellPaymentGroup, false);
	}
}
