// Stand-in for UnityEngine's iPhoneKeyboard (Unity engine, not available here): there is no on-screen
// keyboard, so an opened keyboard is closed at once with its text unchanged.
namespace UnityEngine
{
	public class iPhoneKeyboard
	{
		public string text { get; set; }
		public bool done { get; private set; }

		public static iPhoneKeyboard Open(string text) => Open(text, iPhoneKeyboardType.Default);

		public static iPhoneKeyboard Open(string text, iPhoneKeyboardType keyboardType) =>
			new iPhoneKeyboard { text = text ?? "", done = true };
	}

	public enum iPhoneKeyboardType
	{
		Default = 0,
		NumberPad = 4,
	}
}
