/*
 * Static helpers for the VIP code: splitting '#'-separated text, getting today's date at midnight,
 * and reading the VIP level table from a JSON text asset under "data/". LoadConfig expects a
 * top-level "messages" array whose entries carry every VipLevelMessage field, with numbers parsed
 * from their string form.
 */
using UnityEngine;
using System.Collections.Generic;
using MiniJSON;

public class VipHelp
{
	/// <summary>
	/// Changes the string to strings.
	/// </summary>
	/// <returns>The string to strings.</returns>
	/// <param name="str">String.</param>
	public static List<string> changeStringToStrings (string str)
	{
		List<string> strings = new List<string> ();
		// Split keeps empty pieces, so "a##b" gives three entries and an empty string gives one
		// empty entry.
		strings.AddRange (str.Split ('#'));
		return strings;    
	}
	public static System.DateTime getToday ()
	{
		System.DateTime time = System.DateTime.Now;
		// Dropping the time of day makes Ticks the same all day, which VipManager uses as a
		// per-day save key.
		return new System.DateTime (time.Year, time.Month, time.Day);
	}	
	public static List<VipLevelMessage> LoadConfig (string path)
	{
		string configJson = (Resources.Load ("data/" + path) as TextAsset).text;
		Debug.LogError ("配置表读出的JSON数据是：" + configJson);
		
		Debug.LogError ("开始反序列化");
		Dictionary<string, object> JsonMessage = Json.Deserialize (configJson) as Dictionary<string, object>;
		List<VipLevelMessage> lists = new List<VipLevelMessage> ();
		
		List<object> messages = JsonMessage ["messages"] as List<object>;
		foreach (object m in messages) {
			Dictionary<string, object> message = m as Dictionary<string, object>;
			VipLevelMessage vipLevelMessage = new VipLevelMessage ();
			// A missing key or a non-numeric value throws here and stops the whole load.
			vipLevelMessage.level = int.Parse (message ["level"].ToString());
			vipLevelMessage.name = message ["name"].ToString();
			vipLevelMessage.price = int.Parse (message ["price"].ToString());
			vipLevelMessage.time = int.Parse (message ["time"].ToString());
			vipLevelMessage.Daily_Props_Str = message ["Daily_Props_Str"].ToString();
			vipLevelMessage.Act_Attributes_Str = message ["Act_Attributes_Str"].ToString();
			vipLevelMessage.Show_Attributes_Str = message ["Show_Attributes_Str"].ToString();
			vipLevelMessage.IconName = message ["IconName"].ToString();
			vipLevelMessage.vipNameSpriteName = message ["vipNameSpriteName"].ToString();
			lists.Add (vipLevelMessage);
		}    
		return lists;
	}
}
