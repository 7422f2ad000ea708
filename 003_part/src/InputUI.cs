/*
 * Single-line text prompt that shows the panel, then hands the entered text to a caller's
 * callback.
 */
using UnityEngine;

public class InputUI : MonoBehaviour
{
    public delegate void InputCallback(string data);
	public UIInput input;
	public InputCallback callback;

	public void show(InputCallback _callback)
	{
		// The callback is replaced and the field cleared on every show, so an earlier caller or
		// its text is not reused.
		callback = _callback;  
		input.text = "";      
		UIManager.self.ShowPanel(gameObject, true);
	}

	void OnSubmit()
    {
        Debug.Log("OnSubmit:" + input.text);
    }

    void onGetClick()
    {
        // Empty text is ignored and the panel stays open.
        if(input.text.Length == 0) return;
        
        Debug.Log(input.text);
		
		callback(input.text);
		
		OnClose();
		
		// The loading UI stays up until other code hides it, for example
		// IOSGameCenterUI.onGotPackageData.
		UIManager.self.shotLoadingUI.show();
    }

    void OnClose()
    {
		UIManager.self.ShowPanel(gameObject,false);
    }
}
