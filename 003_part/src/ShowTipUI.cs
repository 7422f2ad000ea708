/*
 * Tip panel that writes a message to its label and shows the close button only when a callback is
 * given; OnClose runs that callback before hiding the panel, while OnSure just hides it.
 */
using UnityEngine;
public class ShowTipUI : MonoBehaviour {

    public UILabel tipLabel;
	public GameObject CloseButtonGO;
	private CallBack_Void mcallback;

    public void Show(string tip, CallBack_Void callback = null)
	{
		tipLabel.text = tip;
		mcallback = callback;
		if (callback == null) {
			CloseButtonGO.SetActive(false);
		}
		else
		{
			CloseButtonGO.SetActive(true);
		}
		UIManager.self.ShowPanel(gameObject, true);
    }
	
	public void OnClose()
	{
		if(mcallback!=null)
		{
			mcallback();
		}
		UIManager.self.ShowPanel(gameObject, false);
	}
	
	public void OnSure()
	{
		UIManager.self.ShowPanel(gameObject, false);
	}
	
}
