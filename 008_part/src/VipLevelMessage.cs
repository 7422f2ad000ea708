/*
 * One VIP level as read from configuration. analyzeData turns its raw strings into display lines
 * and four buff values, and must run before getVipShowAttrs or the buff getters return anything.
 * getVipProps parses the daily props string on each call and asks vipImpl for sprite names. Levels
 * sort by their level number.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class VipLevelMessage : System.IComparable
{
	public int level;
	public string name;
	public int price;
	public int time;	//有效时间
	public string Daily_Props_Str;
	public string Act_Attributes_Str;
	public string Show_Attributes_Str;
    //NameIcon
	public string IconName;
	public string vipNameSpriteName;

	[NonSerialized]
	private List<string> _Vip_Show_Attrs;

	[NonSerialized]
	private string _Coin_Add;

	[NonSerialized]
	private string _Score_Add;

	[NonSerialized]
	private string _Prop_Time_Add;

	[NonSerialized]
	private string _Chest_Probability;

	public void analyzeData ()
	{
		InitData ();
		_Vip_Show_Attrs = VipHelp.changeStringToStrings (Show_Attributes_Str);
		// Comma-separated id_value pairs where id 0 to 3 picks coin, score, prop time or chest
		// buff, e.g. "0_10,1_5%" sets coin to "10" and score to "5%"; other ids are ignored and a
		// repeated id keeps the last value.
		string[] buffs = Act_Attributes_Str.Split (',');
		foreach (string buff in buffs) {
			string[] arrayBuff = buff.Split ('_');
			int i = int.Parse (arrayBuff [0]);
			string j = arrayBuff [1];
			if (i == 0)
				_Coin_Add = j;
			else if (i == 1)
				_Score_Add = j;
			else if (i == 2)
				_Prop_Time_Add = j;
			else if (i == 3)
				_Chest_Probability = j;
		}
		Debug.Log (this.showMessage ());
	}

	public string showMessage ()
	{
		return "VIP等级为：" + level + "级\t名称是：" + name + "\t价格：" + price + "\t" + Daily_Props_Str
			+ "\t" + Act_Attributes_Str;
	}
	private void InitData ()
	{
		this._Vip_Show_Attrs = new List<string> ();
	}

	public List<Item> getVipProps ()
	{
		string[] strings = Daily_Props_Str.Split (',');
		Debug.LogError ("待分解的字符串是：" + Daily_Props_Str);
		List<Item> itemList = new List<Item> ();
		string ids = string.Empty;
		int count = 0;
		for (int i = 0; i < strings.Length; i++) {
			// The id is everything before the last '_', so "1_4_3" gives id "1_4" and count 3.
			string id = strings [i].Substring (0, strings [i].LastIndexOf ("_"));
			Debug.LogError ("物品的ID是：" + id);
			// Builds one comma-joined id list, e.g. "2,1_4", for a single sprite-name lookup.
			ids += id;
			count = int.Parse (strings [i].Substring (strings [i].LastIndexOf ("_") + 1));
			Debug.LogError ("物品的数量是：" + count);
			itemList.Add (new Item (id, count));

			if (i != strings.Length - 1) {
				ids += ",";
			}
		}
		Debug.LogError ("描述信息是：" + ids);
		string[] spriteNames = VipManager.instance.vipImpl.getSpriteNameById (ids);
		for (int i = 0; i < itemList.Count; i++) {
			// Names from vipImpl replace those set by Item, matched by position, so the array
			// needs one entry per item.
			itemList [i].spriteName = spriteNames [i];
			Debug.LogError ("图片名称是：" + itemList [i].spriteName);
		}
		return itemList;
	}

	public string getVipPropsStr ()
	{
		return Daily_Props_Str;
	}

	public List<string> getVipShowAttrs ()
	{
		return this._Vip_Show_Attrs;
	}
	public string getCoinAdd ()
	{
		return this._Coin_Add;
	}
	public string getScoreAdd ()
	{
		return this._Score_Add;
	}

	public string getPropTimeAdd ()
	{
		return this._Prop_Time_Add;
	}

	public string getChestProbability ()
	{
		return this._Chest_Probability;
	}

	public int CompareTo (object obj)
	{
		VipLevelMessage messageSecond = obj as VipLevelMessage;
		if (messageSecond == null)
			throw new System.ArgumentException ("Object is not a VipLevelMessage");
		return this.level.CompareTo (messageSecond.level);
	}
}
