/*
 * A help panel whose label shows the help text provided by the payment SDK.
 */
using UnityEngine;
using BearSDK;

public class HelpUI : MonoBehaviour {
	public UILabel helpLabel;
	public void Show() {
		UIManager.self.ShowPanel(gameObject, true);
	}
	
	void Start () {
		// The label reads helpStr right after GetHelpStr returns, so it shows whatever helpStr
		// holds at that moment.
		PaymentManagerDemo.instance.paymentSdk.GetHelpStr();
		helpLabel.text = PaymentManagerDemo.instance.paymentSdk.helpStr;
	}

	public void OnCancel() {
		UIManager.self.ShowPanel(gameObject, false);
	}
	
	public void OnClose() {
		UIManager.self.ShowPanel(gameObject, false);
	}
}
