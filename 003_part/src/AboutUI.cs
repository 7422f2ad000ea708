/*
 * Shows and hides its own panel through UIManager, and fills the about label once in Start with
 * the payment SDK's about string.
 */
using UnityEngine;

public class AboutUI : MonoBehaviour {
	public UILabel about;

	public void Show(){
		UIManager.self.ShowPanel (this.gameObject, true);
	}

	public void OnCancel(){
		UIManager.self.ShowPanel (this.gameObject, false);
	}
	
	public void OnClose(){
		UIManager.self.ShowPanel (this.gameObject, false);
	}

    void Start()
    {
        about.text = PaymentManagerDemo.instance.paymentSdk.GetAboutStr();
    }
	void OnEnable(){
	}
}
