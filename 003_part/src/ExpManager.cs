/*
 * ExpManager.cs
 * 
 * 用于记录玩家的经验值和等级
 * 
 * */
using UnityEngine;
using System.Collections.Generic;
using GameData;
/// <summary>
/// Keeps the player's level and the experience inside that level, saved in PlayerPrefs under keys
/// that end with the role id and whose prefix depends on the is360RankPkModel flag; AddExp turns
/// gained experience into level-ups using per-level thresholds from the exp text asset.
/// </summary>
public class ExpManager : MonoBehaviour 
{
	/// <summary>
	/// 经验值配置
	/// </summary>
	int[] expConfig;
	/// <summary>
	/// 当前玩家的经验（非累积）
	/// </summary>
	int curExp;
	/// <summary>
	/// 玩家游戏前的等级（其引导用）
	/// </summary>
	public int startGameLevel;
	/// <summary>
	/// 玩家当前等级
	/// </summary>
	public int curLevel;

	/// <summary>
	/// Set in Awake, so other scripts reach the last instance to wake.
	/// </summary>
	public static ExpManager self;
	/// <summary>
	/// One JSON object per '\r'-separated line, each with an "exps" field.
	/// </summary>
	public TextAsset exp; 
	void Awake()
	{
		self = this;
	}
	// Use this for initialization
	public void Start () 
	{
		// ReadData relies on PlatformSDKManager.instance, which that class sets in its own Awake.
		ReadData();
		//只读取一次
		ReadExpConfigData();
	}

	/// <summary>
	/// 读取玩家数据
	/// </summary>
	public void ReadData()
	{
		// The saved values AddExp writes (RoleManager's copies are read once at its start).
		curLevel = GetCurLevel(RoleManager.self.roleId);
		// Same key pair that AddExp writes and GetCurLevelPercent reads; changing one prefix means
		// changing all three.
		curExp = PlayerPrefs.GetInt((PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel ? "Rank360roleExp" : "roleExp") + RoleManager.self.roleId, 0);
	}

	// Update is called once per frame
	void Update () 
	{
	}

	void ReadExpConfigData()
	{
		int n = 0;
		expConfig = new int[100];
		string datastring = exp.text;
		string[] dataArray = datastring.Split('\r');
		for(n = 0; n< dataArray.Length; n++)
		{
			// Escapes are turned back into characters before parsing; the "exps" value is then
			// made a string and parsed, so a JSON number 120 becomes 120.
			Dictionary<string, object> dat = MiniJSON.Json.Deserialize(uncode(dataArray[n])) as Dictionary<string, object>;
            //经验值配置
            expConfig[n] = int.Parse(dat["exps"] + "");
		}
	}

	/// <summary>
	/// 
	/// </summary>
	/// <param name="str">待转换utf</param>
	/// <returns></returns>
	public string uncode(string str)//unicode编码转换成中文
	{
		string outStr="";
		System.Text.RegularExpressions.Regex reg=new System.Text.RegularExpressions.Regex(@"(?i)\\u([0-9a-f]{4})");
		outStr=reg.Replace(str,(m1)=>{return ((char)System.Convert.ToInt32(m1.Groups[1].Value,16)).ToString();});
		return outStr;
	}

	/// <summary>
	/// 获取玩家当前等级
	/// </summary>
	/// <returns>The cur level.</returns>
	public int GetCurLevel(int roleId)
	{
        if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
            return PlayerPrefs.GetInt("Rank360roleLevel" + roleId, 0); 
        else
            return PlayerPrefs.GetInt("roleLevel"+roleId,0); 
	}

	/// <summary>
	/// The fraction is dropped, so 230.9 counts as 230.
	/// </summary>
	public void AddExp(float exp)
	{
		// Levels above 69 are pulled back to 69, the highest level the loop below moves toward.
		if(curLevel>69)
		{
			curLevel = 69;
		}
		int curLevleNeedExp = expConfig[curLevel];
		curExp += Mathf.FloorToInt(exp);
		// Trace: level 3, curExp 50, thresholds 100 then 150, gain 230 → 280 → level 4 with 180 →
		// level 5 with 30, then stops if 30 is below expConfig[5]. At 69 the loop stops and
		// experience keeps adding up.
		while(curLevel <69)
		{
			if(curExp>=curLevleNeedExp)
			{
				curLevel =curLevel+1;
				curExp = curExp -curLevleNeedExp;
				curLevleNeedExp = expConfig[curLevel];
			}
			else
			{
				break;
			}
		}

        // Both values are written on every call, so the saved state always matches the fields.
        if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
        {
            PlayerPrefs.SetInt("Rank360roleLevel" + RoleManager.self.roleId, curLevel);
            PlayerPrefs.SetInt("Rank360roleExp" + RoleManager.self.roleId, curExp);
        }
        else
        {
            PlayerPrefs.SetInt("roleLevel" + RoleManager.self.roleId, curLevel);
            PlayerPrefs.SetInt("roleExp" + RoleManager.self.roleId, curExp);
        }
		//存储过程
	}

	/// <summary>
	/// Reads saved values rather than the fields, so it works for any role id; the ratio is capped
	/// at 1.
	/// </summary>
	public float GetCurLevelPercent(int roleId)
	{
		int roleExp;
		float curLevleNeedExp = expConfig[GetCurLevel(roleId)];	
        if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
            roleExp = PlayerPrefs.GetInt("Rank360roleExp" + roleId, 0); 
        else
            roleExp = PlayerPrefs.GetInt("roleExp" + roleId, 0); 
        // With both values 0 the ratio is NaN and 0 is returned; a positive experience over a 0
        // threshold gives infinity, which the cap turns into 1.
        if (float.IsNaN(roleExp / curLevleNeedExp))
            return 0.0f;
        return Mathf.Min(1.0f, (roleExp / curLevleNeedExp));
	}
}
