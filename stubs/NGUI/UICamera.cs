// Stand-in for NGUI's UICamera (NGUI library, not available here): the component that turns
// touches on the interface into NGUI's messages. Nothing is drawn or touched here, so the start
// delivers a tap on an object by name with UICamera.Click.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	// The object that last received a tap (NGUI's selected object).
	static GameObject sSelected;

	// Delivers a tap on `go` as NGUI does for a touch pressed and released on it: OnPress(true),
	// then the selection moves to it (OnSelect(false) to the object selected before, OnSelect(true)
	// to it), then OnPress(false) and OnClick. Each message goes to all components of the object
	// (SendMessage, no receiver needed), so UIButton runs its onClick list, UIButtonMessage sends
	// its message and UIToggle flips from their OnClick. An object that is missing, destroyed or
	// not active in the hierarchy cannot be touched: nothing is sent and the answer is false.
	public static bool Click(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;

		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);

		if (sSelected != go)
		{
			GameObject before = sSelected;
			sSelected = go;
			if (before != null) before.SendMessage("OnSelect", false, SendMessageOptions.DontRequireReceiver);
			if (go != null) go.SendMessage("OnSelect", true, SendMessageOptions.DontRequireReceiver);
		}

		if (go != null) go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		if (go != null) go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		return true;
	}
}
