/*
 * Plays its own music while the panel is enabled and stops the house music when it is disabled.
 * Its buy button starts payment item 40 and then closes the panel at once.
 */
using UnityEngine;

public class GuangtouqiangPushUI : MonoBehaviour {

	public void OnEnable() {
		MusicManager.self.PlayPushUIMusic();
	}

    public void OnBuyBtnClick()
    {
        // These fields are set before startPayment, so they are already in place when the payment
        // starts and onPaymentResult is called.
        PaymentManagerDemo.instance.chargeUI = UITag.GuangtouqiangUI;
        PaymentManagerDemo.instance.isPushChargeID = true;
        PaymentManagerDemo.instance.paymentSdk.startPayment(40, PaymentManagerDemo.instance.onPaymentResult);
        // The panel closes right after the payment starts. The result is handled by
        // onPaymentResult, not here.
        OnClose();
    }

	public void OnClose() {
	    UIManager.self.ShowPanel(gameObject, false);
		// When a visible RoleUI is behind this panel, closing it switches that view to role 10.
		if(RoleUI.self != null && RoleUI.self.gameObject.activeInHierarchy) {
			RoleUI.self.SetSpecificRole(10);
		}
	}

	public void OnDisable() {
		MusicManager.self.StopHouseMusic();
	}
}
