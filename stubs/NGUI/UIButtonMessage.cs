// Stand-in for NGUI's UIButtonMessage (NGUI library, not available here): on a click (the OnClick
// message, see UICamera.Click) it sends the message `functionName` to the target object (this
// object unless set), with this object as the argument, if enabled.
using UnityEngine;

public class UIButtonMessage : MonoBehaviour
{
	public GameObject target;
	public string functionName;

	void OnClick()
	{
		if (!enabled || string.IsNullOrEmpty(functionName)) return;
		GameObject receiver = target != null ? target : gameObject;
		receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
	}
}
