// Stand-in for NGUI's UIInput (NGUI library, not available here): a text field. Keeps the typed
// text as a value (null is kept as empty).
using UnityEngine;

public class UIInput : MonoBehaviour
{
	string mText = "";

	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}
}
