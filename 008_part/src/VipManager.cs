/*
 * Singleton holding the VIP level table, the player's current level and the daily reward state.
 * Initialize must be called with a VIPInterface implementation first; it loads and sorts the level
 * table, then reads the saved level and creation time through PlayerUtils. Level n maps to table
 * index n-1, and level 0 means no VIP, for which the buff getters return "0". Daily claims are
 * tracked by a saved flag whose key is the prefix plus today's midnight Ticks.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using GameUtil;

/// <summary>
/// Host-game hooks the VIP code calls for UI, payment, sprite names and channel checks.
/// </summary>
public interface VIPInterface
{
	//根据Key获取要显示的图片
	string[] getSpriteNameById (string items);
	// items  的格式是  2_5000,1_4_3  >是金币数_5000   钻石数_3 双倍金币数_4
	string getRewardItem (string itemsWithCount);
	//关闭Vip显示页面
	void closeVIPShowPanel ();
	void closeVIPPurchasePanel ();

	//购买VIP的动作   vipLevel是VIP的级别 price是VIP的价格 callBack是购买成功后的回调 index为界面跳转参数 充值入口类型
	void purchaseVIP (int vipLevel, int price, CallBack_Void_B callBack,int type);
	//显示购买VIP的页面
	void showVIPPurchasePanel ();
	//显示提示信息  规范提示信息的来源
	void showTips (string message);
	//判断是否是电信渠道
	bool isTelecomChannel ();
	//获取vip价格
	float getVipPrice ();
    //显示可用的Alert提示
	void showAlertTips (string info);
	bool isShowBuyLable ();
	bool isShowRewardLable ();
	bool isXiaomiChannel ();
	void VipSendPageLog (int type, string pageFrom, string pageTo, string des);
	bool UseValidateUI ();
	string GetBuyOrGetText (bool isBuy);
}

public enum VipBuff
{
	Coin_Add,
	Score_Add,
	Prop_Time_Add,
	Chest_Probability
}

public class VipManager : MonoBehaviour
{
	private const string VIP_MESSAGE_FILE_NAME = "VipLevelMessage";

	private const string CREATE_VIP_TIME = "Create_Vip_Time";

	private const string VIP_MESSAGE_PREFIX = "VIP_Prefix";

	private const string VIP_LEVEL = "VIP_LEVEL";

	private DateTime create_vip;

	private int level;

	private List<VipLevelMessage> vipLevelMessages;

	private string[] levelNames;

	public VIPInterface vipImpl;
	#region vip信息获取
	public string getVIPNameByLevel (int level)
	{
		return vipLevelMessages [level - 1].name;
	}

	public int getVIPLevelNumber ()
	{
		return vipLevelMessages.Count;
	}

	public VIPPurchasePanelMessage getVIPPurchasePanelMessage (int level)
	{
		// Returns null outside 1..count, e.g. for count + 1 when the player already has the top
		// level.
		if (level > 0 && level <= vipLevelMessages.Count)
			return new VIPPurchasePanelMessage (vipLevelMessages [level - 1]);
		else
			return null;
	}

	public VIPPanelShowMessage getVIPShowMessage (int level)
	{
		// Level 0 is shown as level 1, so non-VIP players see the first level's benefits.
		if (level == 0)
			level++;
		return new VIPPanelShowMessage (vipLevelMessages [level - 1]);
	}

	public string getLevelIconName (int levelID)
	{
		return vipLevelMessages [levelID - 1].IconName;
	}
	#endregion
	#region vip buff获取
	public string getBuffCoinAdd ()
	{
		if (this.getVipLevel () > 0)
			return this.vipLevelMessages [this.getVipLevel () - 1].getCoinAdd ();
		else
			return "0";
	}

	public float getBuffScoreAddVal ()
	{
		float val = 0f;
		if (this.getBuffScoreAdd ().Contains ("%")) {
			// A trailing '%' is stripped and the number divided by 100, so "20%" gives 0.2;
			// otherwise the text is parsed as is, so the default "0" gives 0.
			val = float.Parse (this.getBuffScoreAdd ().Substring (0, VipManager.instance.getBuffScoreAdd ().Length - 1)) / 100f;
		} else {
			val = float.Parse (this.getBuffScoreAdd ());
		}
		return val;
	}

	public string getBuffScoreAdd ()
	{
		if (this.getVipLevel () > 0)
			return this.vipLevelMessages [this.getVipLevel () - 1].getScoreAdd ();
		else
			return "0";
	}

	public string getBuffPropTimeAdd ()
	{
		if (this.getVipLevel () > 0)
			return this.vipLevelMessages [this.getVipLevel () - 1].getPropTimeAdd ();
		else
			return "0";
	}

	public string getBuffChestProbability ()
	{
		if (this.getVipLevel () > 0)
			return this.vipLevelMessages [this.getVipLevel () - 1].getChestProbability ();
		else
			return "0";
	}
	#endregion
	public bool levelUp ()
	{
		level++;
		create_vip = VipHelp.getToday ();
		// Writes 0 under today's key, so a player who already claimed today can claim again at the
		// new level.
		PlayerUtils.Save (VIP_MESSAGE_PREFIX + create_vip.Ticks.ToString (), 0);
		this.Save ();
		Debug.Log ("VIP升级到了：" + level + "级");
		return true;
	}
	
	public int getVipRemainTime ()
	{
		if (getVipLevel () > 0) {
			return 1;
		}
		return 0;
	}

	public int getVipLevel ()
	{
		return this.level;
	}

	private void modifyVipLevel ()
	{
		int nowLevel = this.getVipLevel ();
		// Resets to level 0 only for a timed level (time > 0) whose remaining time is 0 or less.
		if (nowLevel > 0 && this.vipLevelMessages [nowLevel - 1].time > 0 && this.getVipRemainTime () <= 0) {
			this.level = 0;
		}
	}
	public bool hasNextLevel ()
	{
		if (getVipLevel () == vipLevelMessages.Count) {
			return false;
		} else {
			return true;
		}
	}

	private void Save ()
	{
		PlayerUtils.Save (CREATE_VIP_TIME, create_vip.Ticks.ToString ());
		PlayerUtils.Save (VIP_LEVEL, level);
		
		
	}

	private void Load ()
	{
		// Missing keys fall back to a fixed creation time and level 0.
		create_vip = new System.DateTime (long.Parse (PlayerUtils.GetString (CREATE_VIP_TIME, new System.DateTime (2014, 1, 1).Ticks.ToString ())));
		level = PlayerUtils.GetInt (VIP_LEVEL, 0);
	}
	public bool isTodayCanGetDailyReward ()
	{
		// Any non-zero value under today's key means already claimed; a new day gives a new key,
		// which reads as unclaimed.
		if (PlayerUtils.GetInt (VIP_MESSAGE_PREFIX + VipHelp.getToday ().Ticks.ToString (), 0) != 0) {
			return false;
		} else {
			
			return true;
		}
	}

	public string getDailyReward ()
	{
		// Needs a level of at least 1; the raw props string goes to vipImpl.getRewardItem, today's
		// key is then set to 1, and the caller gets the props string back.
		string result = vipImpl.getRewardItem (this.vipLevelMessages [getVipLevel () - 1].getVipPropsStr ());
		PlayerUtils.Save (VIP_MESSAGE_PREFIX + VipHelp.getToday ().Ticks.ToString (), 1);
		this.Save ();
		return this.vipLevelMessages [getVipLevel () - 1].getVipPropsStr ();
	}
	public void Initialize (VIPInterface inter)
	{
		vipImpl = inter;
		vipLevelMessages = new List<VipLevelMessage> ();
		levelNames = new string[3];
		this.LoadConfig ();
		this.Load ();
	}

	public void LoadConfig ()
	{
		List<VipLevelMessage> vipMessages = new List<VipLevelMessage> ();
		vipMessages = VipHelp.LoadConfig (VIP_MESSAGE_FILE_NAME);
		Debug.LogError ("读取的VIP配置信息的数量是：" + vipMessages.Count);
		foreach (VipLevelMessage c in vipMessages) {
			c.analyzeData ();
			vipLevelMessages.Add (c);
		}
		// Sort uses CompareTo on level, so index n-1 holds level n whatever the file order.
		vipLevelMessages.Sort ();
		this.modifyVipLevel ();
	}

	void Awake ()
	{
		_instance = this;
		// Keeps the manager, its level and its table in memory across scene loads.
		DontDestroyOnLoad (gameObject);
	}

	private VipManager ()
	{
	}
	private static VipManager _instance;
	public static VipManager instance {
		get {
			return _instance;
		}
	}
}
