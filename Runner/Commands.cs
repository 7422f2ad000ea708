using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

// The typed commands of the start, one a line, as the phone and the player would give them.
public static class Commands
{
	// Runs one command line; returns false on quit.
	public static bool Run(string line, TextWriter output)
	{
		var parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0 || parts[0].StartsWith("#")) return true;
		string arg = parts.Length > 1 ? parts[1].Trim() : "";
		switch (parts[0])
		{
			case "wait":
				EngineHost.RunSeconds(float.Parse(arg, CultureInfo.InvariantCulture));
				break;
			case "click":
				Click(arg);
				EngineHost.Step();
				break;
			case "send":
				Send(arg);
				break;
			case "swipe":
				Swipe(arg);
				break;
			case "tap":
				EngineHost.QueueTap(new Vector2(640, 360));
				EngineHost.RunFrames(4); // within the double tap's half second: two taps in a row are a double tap
				break;
			case "type":
				Type(arg);
				break;
			case "key":
				EngineHost.QueueKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
				EngineHost.RunFrames(2);
				break;
			case "net":
				EngineHost.InternetReachability = arg == "on" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
				break;
			case "screen":
				output.Write(Screen(arg));
				break;
			case "prefs":
				foreach (var kv in EngineHost.Prefs.OrderBy(kv => kv.Key)) output.WriteLine(kv.Key + " = " + kv.Value);
				break;
			case "quit":
				Application.Quit();
				return false;
			default:
				output.WriteLine("unknown command: " + parts[0]);
				break;
		}
		return !EngineHost.HasQuit;
	}

	// "click <path> [message]": an NGUI click on that object, or the message a UIButtonMessage would send.
	static void Click(string arg)
	{
		string message = null;
		var go = Find(arg);
		if (go == null)
		{
			int cut = arg.LastIndexOf(' ');
			if (cut > 0)
			{
				go = Find(arg.Substring(0, cut));
				message = arg.Substring(cut + 1);
			}
		}
		if (go == null)
		{
			Console.WriteLine("click: no object " + arg);
			return;
		}
		if (message == null) UICamera.Click(go);
		else go.SendMessage(message, go, SendMessageOptions.DontRequireReceiver);
	}

	// "send <object name> <method> [text]": a message from the phone (UnitySendMessage), such as a
	// server reply reaching AldeniaSDK's callbacks ("send SDKLinkUI onGotRankInfo {...}").
	static void Send(string arg)
	{
		var parts = arg.Split(new[] { ' ' }, 3);
		var go = parts.Length > 1 ? GameObject.Find(parts[0]) : null;
		if (go == null)
		{
			Console.WriteLine("send: no object " + arg);
			return;
		}
		if (Array.IndexOf(BillingResults, parts[1]) >= 0)
		{
			Console.WriteLine("send: " + parts[1] + " is the billing's answer to a payment; only the billing gives it (unpaid here), so it is not sent");
			return;
		}
		go.SendMessage(parts[1], parts.Length > 2 ? parts[2] : "", SendMessageOptions.DontRequireReceiver);
		EngineHost.Step();
	}

	// The messages by which the payment SDK (PaymentSDK, the task module's JavaInterface) and the
	// App Store (StoreKitBinding, IOSPaymentManager) report a payment's result.
	static readonly string[] BillingResults = { "handleResult", "purchaseSuccessful", "onStoreKitPaySuccess" };

	// "type <path> <text>": the text put into that object's text field (UIInput), as the phone's keyboard does.
	// The path is the shortest start of the line that names an object with a text field (paths may hold spaces).
	static void Type(string arg)
	{
		for (int cut = arg.IndexOf(' '); ; cut = arg.IndexOf(' ', cut + 1))
		{
			var go = Find(cut < 0 ? arg : arg.Substring(0, cut));
			var input = go == null ? null : go.GetComponentInChildren<UIInput>();
			if (input != null)
			{
				input.text = cut < 0 ? "" : arg.Substring(cut + 1);
				EngineHost.Step();
				return;
			}
			if (cut < 0) break;
		}
		Console.WriteLine("type: no text field at " + arg);
	}

	static void Swipe(string direction)
	{
		var from = new Vector2(640, 360);
		Vector2 delta;
		switch (direction)
		{
			case "left": delta = new Vector2(-200, 0); break;
			case "right": delta = new Vector2(200, 0); break;
			case "up": delta = new Vector2(0, 200); break;
			default: delta = new Vector2(0, -200); break;
		}
		EngineHost.QueueSwipe(from, from + delta, 4);
		EngineHost.RunFrames(16); // half a second: two swipes closer together would read as a double tap
	}

	// An object by its path from a root ("UI Root (2D)/Camera/PanelAnchor/MainUI"), or by the end of
	// its path ("MainUI", "MainUI/PlayButton"), active ones first.
	public static GameObject Find(string path)
	{
		var all = EngineHost.AllObjects.ToList();
		return all.Where(g => PathOf(g) == path).Concat(all.Where(g => ("/" + PathOf(g)).EndsWith("/" + path)))
			.OrderBy(g => g.activeInHierarchy ? 0 : 1).FirstOrDefault();
	}

	static string PathOf(GameObject go)
	{
		var t = go.transform;
		string path = t.name;
		while (t.parent != null) { t = t.parent; path = t.name + "/" + path; }
		return path;
	}

	// The visible text of the active interface: labels and sprites under the UI root (or the path).
	public static string Screen(string path)
	{
		var sb = new StringBuilder();
		var root = Find(string.IsNullOrEmpty(path) ? "UI Root (2D)" : path);
		if (root == null) return "screen: no object " + path + "\n";
		foreach (var w in root.GetComponentsInChildren<UIWidget>())
		{
			var label = w as UILabel;
			var sprite = w as UISprite;
			if (label != null && !string.IsNullOrEmpty(label.text)) sb.AppendLine(PathOf(w.gameObject) + ": \"" + label.text + "\"");
			else if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName)) sb.AppendLine(PathOf(w.gameObject) + ": [" + sprite.spriteName + "]");
		}
		return sb.ToString();
	}
}
