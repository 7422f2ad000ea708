/*
 * Confirmation dialog for a pending payment: Show sets the tip and opens it, OnSure closes it and
 * continues the payment, and OnClose clears any discount text, closes it and cancels.
 */
using UnityEngine;

public class PaymentConfirmUI : MonoBehaviour
{

    public UILabel tipLabel;

    public void Show(string tip)
    {
        tipLabel.text = tip;
        UIManager.self.ShowPanel(this.gameObject, true);
    }

    public void OnSure()
    {
        UIManager.self.ShowPanel(this.gameObject, false);
        PaymentManagerDemo.instance.paymentSdk.StartPaymentAfterConfirm();
    }

    public void OnClose()
    {
        if (PlatformSDKManager.instance.aldeniaSdk.discountStr != "") PlatformSDKManager.instance.aldeniaSdk.discountStr = "";
        UIManager.self.ShowPanel(this.gameObject, false);
        PaymentManagerDemo.instance.paymentSdk.onCancel();
    }
}
