// Stand-in for NGUI's UILabel (NGUI library, not available here): a widget showing a line of text.
// Keeps the text, font, font size and effect as values; the start prints the text of the active
// labels when asked.
public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline }

	public UIFont font;
	public int fontSize = 16;
	public Effect effectStyle = Effect.None;

	string mText = "";

	// A null text is kept as an empty one, as NGUI does.
	public string text
	{
		get { return mText; }
		set { mText = value ?? ""; }
	}
}
