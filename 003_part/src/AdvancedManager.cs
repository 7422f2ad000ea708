/*
 * Keeps the player's honor rank and combat-power data and is reached through the static instance
 * set in Awake. Awake derives the rank from a stored level, loads the honor table and the combat
 * table from config files, and then splits the combat table into role, pet and rank slices. The
 * combat-value methods read those slices, and the upgrade checks read the honor table at
 * honorIndex. Rank level, cumulation points and exp count are kept in PlayerPrefs as strings
 * passed through MD5Code.Encode, and every getter runs them back through MD5Code.Decode and
 * int.Parse.
 */
using System.Collections.Generic;
using UnityEngine;

public class AdvancedManager : MonoBehaviour
{
	private const string RANKLIST_CFG_NAME = "HonorDataCfg";
	private const string COMBATLIST_CFG_NAME = "CombatDataCfg";

    /// <summary>
    /// Set in Awake, so it stays null until the component has awoken; IsCanUpgrade reads its fields
    /// through this reference instead of this.
    /// </summary>
    public static AdvancedManager instance;

    public PlayerRank    playerRank;
    public int           playerRankLevel;

    /// <summary>
    /// Holds the whole stored rank level, for example 15, and is used directly as the row index
    /// into mHonorDataList.
    /// </summary>
    public int             honorIndex;

    public int singleCoin;
    public int singleDiamond;
    public int fullCoin;
    public int fullDiamond;

    public bool            isFromRoleUI;

    /// <summary>
    /// Filled only by SetManagerList from slices of mCombatDataList; role ids, pet ids and the rank
    /// are used as indexes into these lists.
    /// </summary>
    private List<CombatData> roleCombatList;
    private List<CombatData> petCombatList;
    private List<CombatData> rankCombatList;

    public List<HonorData> mHonorDataList;
    public List<CombatData> mCombatDataList;

    public string[] skillDes;
    /// <summary>
    /// The keys run in reverse order of the medal suffix: key 0 maps to honor_medal_3 and key 2 to
    /// honor_medal_1.
    /// </summary>
    public Dictionary<int, string> spriteNames;
    /// <summary>
    /// Keys run from 1 to 9 only, so a lookup with 0 or with 10 or more finds no entry.
    /// </summary>
    public Dictionary<int, string> LeveSpriteNames;

    public AdvancedManager()
    {
        singleCoin = 1;
        singleDiamond = 8;
        fullCoin = 2;
        fullDiamond = 10;

        isFromRoleUI = false;
        roleCombatList = new List<CombatData>();
        petCombatList = new List<CombatData>();
        rankCombatList = new List<CombatData>();
        mHonorDataList = new List<HonorData>();
        mCombatDataList = new List<CombatData>();

        skillDes = new string[]{"永久获得开场飞行效果", "永久获得开场护盾效果", "永久获得双倍金币效果"};

        Dictionary<int, string> dic1 = new Dictionary<int, string>();
        dic1.Add(0, "honor_medal_3");
        dic1.Add(1, "honor_medal_2");
        dic1.Add(2, "honor_medal_1");
        spriteNames = dic1;

        Dictionary<int, string> dic = new Dictionary<int, string>();
        dic.Add(1, "honor_number_1");
        dic.Add(2, "honor_number_2");
        dic.Add(3, "honor_number_3");
        dic.Add(4, "honor_number_4");
        dic.Add(5, "honor_number_5");
        dic.Add(6, "honor_number_6");
        dic.Add(7, "honor_number_7");
        dic.Add(8, "honor_number_8");
        dic.Add(9, "honor_number_9");
        LeveSpriteNames = dic;
    }

    /// <summary>
    /// Order matters: SetManagerList slices mCombatDataList, so it must run after LoadCfg2 has
    /// filled that list.
    /// </summary>
    public void Awake()
    {
        instance = this;

		SetPlayerRankData();
		
        LoadCfg1();
        LoadCfg2();
		
        SetManagerList();
    }
	
	/// <summary>
	/// The stored level is split into tens and ones. For example, 15 gives honorIndex 15,
	/// playerRank (PlayerRank)1 and playerRankLevel 5. Each line reads and decodes PlayerPrefs
	/// again.
	/// </summary>
	public void SetPlayerRankData()
    {
    	honorIndex = GetPlayerRankLevel();
    	int value = GetPlayerRankLevel() / 10;
    	playerRank = (PlayerRank)value;
    	playerRankLevel = GetPlayerRankLevel() % 10;
    }
	
	/// <summary>
	///  配置1
	/// </summary>
	void LoadCfg1()
	{
		// loadConfig fills the list through ref and registers OnCfgUpgradeResult1. The current
		// table is replaced only when the new list is non-empty, so an empty load keeps the rows
		// already loaded.
		List<HonorData> honorDataList = new List<HonorData>();
		FileUtil.loadConfig(RANKLIST_CFG_NAME, ref honorDataList, OnCfgUpgradeResult1, false);
		
		if(honorDataList.Count > 0)
		{
			int length = honorDataList.Count;
			mHonorDataList.Clear();
			for (int i = 0; i < length; i++)
			{
				HonorData rInfo = honorDataList[i];
				mHonorDataList.Add(rInfo);
			}
		}
	}
	
	/// <summary>
	/// 配置更新回调1
	/// </summary>
	/// <param name="cfgName"></param>
	void OnCfgUpgradeResult1(string cfgName)
	{
		// Reloads only when the update names this table, so an update for the other config does
		// not trigger a reload here.
		if (cfgName == RANKLIST_CFG_NAME)
		{
			LoadCfg1();
		}
	}
	
	/// <summary>
	///  配置2
	/// </summary>
	void LoadCfg2()
	{
		List<CombatData> honorDataList = new List<CombatData>();
		FileUtil.loadConfig(COMBATLIST_CFG_NAME, ref honorDataList, OnCfgUpgradeResult2, false);
		
		if(honorDataList.Count > 0)
		{
			int length = honorDataList.Count;
			mCombatDataList.Clear();
			for (int i = 0; i < length; i++)
			{
				CombatData rInfo = honorDataList[i];
				mCombatDataList.Add(rInfo);
			}
		}
	}
	
	/// <summary>
	/// 配置更新回调2
	/// </summary>
	/// <param name="cfgName"></param>
	void OnCfgUpgradeResult2(string cfgName)
	{
		if (cfgName == COMBATLIST_CFG_NAME)
		{
			LoadCfg2();
		}
	}
	
    /// <summary>
    /// Needs at least 20 combat rows or indexing throws. Rows 0–8 go to roles, 9–16 to pets and
    /// 17–19 to the three ranks. The lists are appended to without being cleared, so each call adds
    /// another 20 entries.
    /// </summary>
    void SetManagerList()
    {
        for(int i = 0; i < 9; i++)
        {
            CombatData combatData = mCombatDataList[i];
            roleCombatList.Add(combatData);
        }

        for(int i = 9; i < 17; i++)
        {
            CombatData combatData = mCombatDataList[i];
            petCombatList.Add(combatData);
        }

        for(int i = 17; i < 20; i++)
        {
            CombatData combatData = mCombatDataList[i];
            rankCombatList.Add(combatData);
        }
    }

    /// <summary>
    /// Values of 20 or more are stored as 20. Smaller values, including negatives, are stored
    /// unchanged.
    /// </summary>
    public void SetPlayerRankLevel(int value)
    {
        if (value >= 20)
        {
            value = 20;
        }
        PlayerPrefs.SetString("PlayerRankLevel", MD5Code.Encode(value.ToString()));
    }

    /// <summary>
    /// With no saved key, the encoded "0" is used as the default, so a new player decodes to 0.
    /// </summary>
    public int GetPlayerRankLevel()
    {
        return int.Parse(MD5Code.Decode(PlayerPrefs.GetString("PlayerRankLevel", MD5Code.Encode("0"))));
    }



    public void SetPlayerCumulationPoint(int value)
    {
        PlayerPrefs.SetString("PlayerCumulationPoint", MD5Code.Encode(value.ToString()));
    }

    public int GetPlayerCumulationPoint()
    {
        return int.Parse(MD5Code.Decode(PlayerPrefs.GetString("PlayerCumulationPoint", MD5Code.Encode("0"))));
    }

    /// <summary>
    /// The add is a read-modify-write through PlayerPrefs. In the default unchecked context, a sum
    /// past int.MaxValue wraps to a negative value.
    /// </summary>
    public void AddPlayerCumulationPoint(int add)
    {
        int value = GetPlayerCumulationPoint();
        int after = value + add;
        PlayerPrefs.SetString("PlayerCumulationPoint", MD5Code.Encode(after.ToString()));
    }


    public void SetExpCount(int value)
    {
        PlayerPrefs.SetString("ExpCount", MD5Code.Encode(value.ToString()));
    }

    public int GetExpCount()
    {
        return int.Parse(MD5Code.Decode(PlayerPrefs.GetString("ExpCount", MD5Code.Encode("0"))));
    }

    /// <summary>
    /// Returns true only when one more exp point would make the count exactly equal to the row's
    /// needCount. A count already above the threshold returns false.
    /// </summary>
    public bool IsUpgrade()
    {
        if (GetExpCount() + 1 == mHonorDataList[honorIndex].needCount) return true;
        return false;
    }

    /// <summary>
    /// Once honorIndex is 20 or more, the rate is fixed at 1 and the table is not read. Otherwise,
    /// exp 3 against a needCount of 10 gives 0.3. The float division gives infinity or NaN for a
    /// needCount of 0 instead of throwing.
    /// </summary>
    public float GetProgressRate()
    {
        float rate = 0f;
        if (honorIndex >= 20)
        {
            rate = 1f;
        }
        else
        {
            rate = (float)GetExpCount() / (float)mHonorDataList[honorIndex].needCount;
        }
        return rate;
    }

    /// <summary>
    /// Any rank outside the three listed cases returns the same name as Bronze.
    /// </summary>
    public string GetPlayerHonor()
    {
        switch (playerRank)
        {
            case PlayerRank.Bronze:
                return "青铜";
            case PlayerRank.Silver:
                return "白银";
            case PlayerRank.Gold:
                return "黄精";
        }

        return "青铜";
    }


    /// <summary>
    /// 获取玩家的战力数值
    /// </summary>
    /// <returns></returns>
    public int GetPlayerCombatValue()
    {
        // The role and pet bound to the current player are read from other singletons, and each id
        // is used as an index into its combat slice.
        int roleIndex = RoleUI.self.curRoleId;
        int petIndex = FairyManager.self.GetBindPetID();

        int roleBaseCombat = 0;
        int roleLevelCombatAdd = 0;
        int roleLifeLevel = RoleManager.self.CurLifes[roleIndex];

        int petBaseCombat = 0;
        int petLevelCombatAdd = 0;
        int petLifeLevel = FairyManager.self.GetBindPetLevel();

        int rankBaseCombat = 0;
        int rankLevelCombatAdd = 0;

        if (roleCombatList.Count > roleIndex)
        {
            roleBaseCombat = roleCombatList[roleIndex].baseCombatValue;
            roleLevelCombatAdd = roleCombatList[roleIndex].addLevelValue;
        }

        // A pet id of -1 means no bound pet, so the pet's base value and per-level value stay 0.
        if (petCombatList.Count > petIndex && petIndex != -1)
        {
            petBaseCombat = petCombatList[petIndex].baseCombatValue;
            petLevelCombatAdd = petCombatList[petIndex].addLevelValue;
        }

        // The rank term is added only when the rank slice has exactly three rows. A rank outside
        // the three cases adds nothing.
        if (rankCombatList.Count == 3)
        {
            switch (playerRank)
            {
                case PlayerRank.Bronze:
                    rankBaseCombat = rankCombatList[0].baseCombatValue;
                    rankLevelCombatAdd = rankCombatList[0].addLevelValue;
                    break;
                case PlayerRank.Silver:
                    rankBaseCombat = rankCombatList[1].baseCombatValue;
                    rankLevelCombatAdd = rankCombatList[1].addLevelValue;
                    break;
                case PlayerRank.Gold:
                    rankBaseCombat = rankCombatList[2].baseCombatValue;
                    rankLevelCombatAdd = rankCombatList[2].addLevelValue;
                    break;
                default:
                    break;
            }
        }

        // Each part is base plus per-level times level. For example, role 100+10×3, pet 50+5×2 and
        // rank 20+2×15 give 240. The rank term multiplies by the whole stored level (15 here), not
        // by playerRankLevel.
        int value = roleBaseCombat + roleLevelCombatAdd * roleLifeLevel + petBaseCombat + petLevelCombatAdd * petLifeLevel + rankBaseCombat + rankLevelCombatAdd * GetPlayerRankLevel();

        return value;
    }
    
    /// <summary>
    /// 获得爵位战斗力
    /// </summary>
    /// <param name="pRank"></param>
    /// <returns></returns>
    public int GetRankBaseCombat(PlayerRank pRank)
    {
        // Indexes the rank slice directly, so it needs three rows there.
        switch (pRank)
        {
            case PlayerRank.Bronze:
                return rankCombatList[0].baseCombatValue;
            case PlayerRank.Silver:
                return rankCombatList[1].baseCombatValue;
            case PlayerRank.Gold:
                return rankCombatList[2].baseCombatValue;
            default:
                return 0;
        }

    }

    //判断是否可以升降
    public bool IsUpgrad()
    {
        // Both the coin amount and the cumulation points must meet the current row's needCoin and
        // needCumulationPoint. There is no cap on honorIndex here, unlike IsCanUpgrade.
        if (PlayerData.Coin >= mHonorDataList[honorIndex].needCoin &&
            GetPlayerCumulationPoint() >= mHonorDataList[honorIndex].needCumulationPoint)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    
    /// <summary>
    /// Maximum power is per-level value times max level plus base. For example, 5×10+50 gives 100.
    /// petID must be a valid index into the pet slice.
    /// </summary>
    public int GetPetMaxCombat(int petID, int petMaxLevel)
    {
        Debug.Log("maxlevel:" + petMaxLevel + "----------addValue:" + petCombatList[petID].addLevelValue + "------------base:" + petCombatList[petID].baseCombatValue);
        return (petCombatList[petID].addLevelValue * petMaxLevel + petCombatList[petID].baseCombatValue);
    }

    /// <summary>
    /// 当前是否可以升级
    /// </summary>
    /// <returns></returns>
    public bool IsCanUpgrade()
    {
        // The cap check comes first, so the table is not indexed at 20 or above.
        if (honorIndex >= 20) return false;
        if (PlayerData.Coin >= mHonorDataList[instance.honorIndex].needCoin &&
            instance.GetPlayerCumulationPoint() >= mHonorDataList[instance.honorIndex].needCumulationPoint)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
}


/// <summary>
/// One row per honor level, indexed by honorIndex. needCount is the exp threshold used by IsUpgrade
/// and GetProgressRate, while needCoin and needCumulationPoint gate the upgrade checks.
/// </summary>
public class HonorData
{
    public int level = 0;
    public int needCount = 0;
    public int needCoin = 0;
    public int needCumulationPoint = 0;
    public float coinAdd = 0f;
    public float scoreAdd = 0f;
    public string skills = "";
}

/// <summary>
/// One combat row. Its position in mCombatDataList decides whether it belongs to a role, a pet or a
/// rank, and baseCombatValue plus addLevelValue × level gives that part of the power.
/// </summary>
public class CombatData
{
    public int id = 0;
    public string name = "";
    public int baseCombatValue = 0;
    public int addLevelValue = 0;
}
