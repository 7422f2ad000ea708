// Stand-in for UnityEngine's KeyCode (Unity engine, not available here): the keys the scripts read
// (the arrows for Input.GetAxis), with Unity's numeric values.
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Escape = 27,
		A = 97,
		D = 100,
		S = 115,
		W = 119,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
	}
}
