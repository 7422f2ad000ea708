/*
 * Reusable tip dialog. Show sets the text and the confirm and cancel callbacks, then opens the
 * panel. OnSure runs the confirm callback and OnClose runs the cancel callback; either one then
 * hides the panel.
 */
using UnityEngine;

public class CommonShowTipUI : MonoBehaviour
{
    public UILabel tipLabel;
    public GameObject CloseButtonGO;
    /// <summary>
    /// Kept after the panel closes and replaced by the next Show; null means no action.
    /// </summary>
    CallBack_Void mcallback = null;
    CallBack_Void mcallbackCancel = null;
    public void Show(string tip, CallBack_Void callback = null, CallBack_Void callbackcancel = null)
    {
        tipLabel.text = tip;
        mcallback = callback;
        mcallbackCancel = callbackcancel;

        UIManager.self.ShowPanel(base.gameObject, true);
    }

    public void OnClose()
    {

        if (mcallbackCancel != null)
        {
            mcallbackCancel();
        }
        UIManager.self.ShowPanel(this.gameObject,false);

    }
    public void OnSure()
    {
      
        if (mcallback!=null)
        {
            mcallback();
        }
        UIManager.self.ShowPanel(this.gameObject, false);

    }

}
