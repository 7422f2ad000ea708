/*
 * Keeps the roster of playable roles: it parses a per-role config asset into RoleConfig entries,
 * tracks which roles are bought and each role's level, experience and current life, and
 * instantiates the chosen role's prefab. Per-role state lives in PlayerPrefs under a key prefix
 * plus the role index, with a separate prefix set used while the SDK's is360RankPkModel flag is
 * on, so reads and writes follow that flag. Start must run before any lookup, because
 * ReadConfigData fixes MaxRoleNum, which sizes boughtRoles, roleLevels, roleExps and CurLifes.
 * Other scripts reach the instance through the static self.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LitJson;

public class RoleManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake; if several instances wake, the last one overwrites it.
    /// </summary>
    public static RoleManager self;

    public GameObject[] roles;

    /// <summary>
    /// Holds the selected role id as a single value shared by both modes.
    /// </summary>
    const string saveKeyId = "RoleId";

    /// <summary>
    /// This and the prefixes below get the role index appended, so roleLevel with index 3 becomes
    /// the key roleLevel3.
    /// </summary>
    const string saveKeyBought = "boughtRole";

    const string saveKeyLevel = "roleLevel";

    const string saveKeyExp = "roleExp";

    const string saveKeyCurLife = "curLife";

    /// <summary>
    /// Holds 1 once SetRoleGetData has run its first-run check; it is a flag, not a count.
    /// </summary>
    const string saveKey_isSetRoles = "RolesCount";

    /// <summary>
    /// The Rank360 prefixes replace the plain ones for bought, level, experience and life while
    /// is360RankPkModel is on.
    /// </summary>
    const string saveRank360KeyBought = "Rank360boughtRole";

    const string saveRank360KeyLevel = "Rank360roleLevel";

    const string saveRank360KeyExp = "Rank360roleExp";

    const string saveRank360KeyCurLife = "Rank360curLife";

    public int roleId = 0;

    int[] rolePrices = new int[] { 0, 30, 50, 50, 50000, 80, 140, 140, 30, 30};

    /// <summary>
    /// Set by ReadConfigData from the config's line count; it sizes every per-role array.
    /// </summary>
    public int MaxRoleNum = 0;

    /// <summary>
    /// Cap on CurLifes per role index, used by UpCurLife and UpCurLifeMax.
    /// </summary>
    public int[] MaxLifes = new int[] { 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5, 5 };

    public int[] startsLevel = new int[] { 3,3,4,4,5,5,5,5,5,5,5,5 };

    public int roleCount = 0;
    public RoleConfig[] roleConfigs;
    ArrayList configs;

    bool[] boughtRoles;

    int[] roleLevels;

    int[] roleExps;

    public TextAsset rolesConfig;

    public TextAsset rolesIOSConfig;

    /// <summary>
    /// Current life per role; it is 1 when nothing is saved and drives GetCoinAdd.
    /// </summary>
    public int[] CurLifes;

    // 网络版本库
    private Dictionary<int, GameObject> downLoadRoleModel;
    private string serverURL = "http://center.example/u3d/1151";
	/// <summary>
	/// Version passed to the bundle cache check and download in LoadRoleModel.
	/// </summary>
	private int modelVersion = 1;

    private string GetRoleAssetBundleFileName( int roleId) 
    {
		// Role index 0 maps to Player_1.unity3d and index 9 to Player_10.unity3d.
		return "Player_"+(roleId+1)+".unity3d";
	}

    /// <summary>
    /// 0猪贝利  1彩虹莉  2蜘蛛侠
    /// </summary>
    public int curRoleType
    {
        get
        {
         // Ids 1 and 11 give 1, id 8 gives 2, and every other id gives 0.
         switch (roleId)
            {
                case 1:
                case 11:
                    return 1;    
            case 8:return 2;
            }
            return 0;
        }
    }


    void Awake()
    {
        self = this;
        configs = new ArrayList();
        downLoadRoleModel = new Dictionary<int, GameObject>();
    }


    public void Start()
    {
        // Order matters: the config sets MaxRoleNum before boughtRoles is sized, and BuyRole(0)
        // runs before ReadBoughtRoles, which starts at index 1, so role 0 is always unlocked and
        // its flag is written again on every start.
        SetRoleGetData();
        ReadConfigData();

        boughtRoles = new bool[MaxRoleNum];
        BuyRole(0);
        ReadBoughtRoles();
        ReadLevelAndExp();
 
        roleId = PlayerPrefs.GetInt(saveKeyId, roleId);
        // A saved id at or beyond the configured count falls back to role 1 unless the SDK shows
        // hidden roles.
        if (roleId >= roleCount && !PlatformSDKManager.instance.aldeniaSdk.isShowHiddenRoles)
        roleId = 1;
    }


    /// <summary>
    /// 设置角色解锁
    /// </summary>
    void SetRoleGetData()
    {
        int hasSet= PlayerPrefs.GetInt(saveKey_isSetRoles, 0);        //是否已刷解锁数据
       
        // Only on the first run, while the flag is still 0, it sets the flag and checks roles 0 to
        // 7; if all eight are saved as bought, isGetAllRoles becomes true. Every later run sets it
        // false, so that shortcut lasts only for the first session.
        if (hasSet == 0)
        {
                PlayerPrefs.SetInt(saveKey_isSetRoles, 1);
              int count = 0;
              for (int i = 0; i < 8; i++)
              {
                  if (PlayerPrefs.GetInt(saveKeyBought + i, 0) == 1)
                  {
                      count++;
                  }
              }
              if (count == 8)
              {
                  isGetAllRoles = true;
              }
        }
        else
        {
            isGetAllRoles = false;
        }
    }


    /// <summary>
    /// 角色配置表
    /// </summary>
    void ReadConfigData()
    {
        int count = 0;
        string crInfo="";
        crInfo = rolesConfig.text;

        string str = crInfo;
        string[] strs;
        // Entries are split on carriage returns, one JSON object per segment.
        strs = str.Split("\r"[0]);

        // The last segments are not roles: with 12 segments the Channel_Tieba build reads 11 roles
        // and any other build reads 10.
        if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_Tieba")
        {
            MaxRoleNum = roleCount = strs.Length-1;
        }
        else
        {
            MaxRoleNum = roleCount = strs.Length-2;
        }


        roleConfigs = new RoleConfig[MaxRoleNum];

        Debug.LogWarning("RoleManager::ReadConfigData__Start."+MaxRoleNum);
        for (int i = 0; i < MaxRoleNum; i++)
        {
            str = strs[i];
            // Each segment passes through ProjectUtil's uncode before MiniJSON parses it; a
            // missing key makes the dictionary indexer throw.
            var json = MiniJSON.Json.Deserialize(ProjectUtil.self.uncode(str)) as Dictionary<string, object>;
            roleConfigs[i] = new RoleConfig();
            roleConfigs[i].Init(json["name"] + "", int.Parse(json["maxLevel"] + ""), json["info"] + "", json["skill"] + "");
            roleConfigs[i].maxLife = int.Parse(json["maxLife"] + "");
            // cost holds comma-separated type_price pairs, and only the first two are read:
            // "1_30,2_50" gives costType 1 and price 30, then costType2 2 and price2 50.
            string[] costs = (json["cost"] + "").Split(',');
            if (costs.Length > 0)
            {
                string[] cost = costs[0].Split('_');
                roleConfigs[i].price = int.Parse(cost[1] ?? "");
                roleConfigs[i].costType = (BuyCostType)int.Parse(cost[0] ?? "");
                if (costs.Length > 1)
                {
                    cost = costs[1].Split('_');
                    roleConfigs[i].price2 = int.Parse(cost[1] ?? "");
                    roleConfigs[i].costType2 = (BuyCostType)int.Parse(cost[0] ?? "");
                }
            }
        }
      

        Debug.LogWarning("RoleManager::ReadConfigData__Over.");
    }

    //PLayerPrefs存了，用于判断是否解锁角色
    void ReadBoughtRoles()
    {
        // Index 0 is skipped because Start already marked it bought.
        if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
        {
            for (int i = 1; i < MaxRoleNum; i++)
            {
                boughtRoles[i] = PlayerPrefs.GetInt(saveRank360KeyBought + i, 0) == 1;
            }
        }
        else
        {
            for (int i = 1; i < MaxRoleNum; i++)
            {
                boughtRoles[i] = PlayerPrefs.GetInt(saveKeyBought + i, 0) == 1;
            }
        }
    }

    /// <summary>
    /// 是否已解锁所有角色
    /// </summary>
    public bool IsUnLockAll()
    {
        if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
        {
            // In this mode every role from index 1 up must be saved as bought.
            for (int i = 1; i < MaxRoleNum; i++)
            {
                if (PlayerPrefs.GetInt(saveRank360KeyBought + i, 0) != 1)
                {
                    return false;
                }
            }
            return true;
        }
        else
        {
            // Otherwise any one suffices: the first-run isGetAllRoles flag, every index from 0 to
            // MaxRoleNum-1 saved as bought, or IsPayOnce returning true for id 29.
            if (isGetAllRoles)
            {
                return true;
            }
            int count = 0;
            for (int i = 0; i < MaxRoleNum; i++)
            {
                if (PlayerPrefs.GetInt(saveKeyBought + i, 0) == 1)
                {
                    count++;
                }
            }
            bool ispaySixAll = PlatformSDKManager.instance.aldeniaSdk.IsPayOnce(29 + "");
            if (count == MaxRoleNum || ispaySixAll)
            {
                return true;
            }
        }

        return false;
    }

    void ReadLevelAndExp()
    {
        // Missing prefs read as level 0, experience 0 and current life 1.
        roleLevels = new int[MaxRoleNum];
        if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
        {
            for (int i = 0; i < MaxRoleNum; i++)
            {
                roleLevels[i] = PlayerPrefs.GetInt(saveRank360KeyLevel + i, 0);
            }
            roleExps = new int[MaxRoleNum];

            for (int i = 0; i < MaxRoleNum; i++)
            {
                roleExps[i] = PlayerPrefs.GetInt(saveRank360KeyExp + i, 0);
            }
            CurLifes = new int[MaxRoleNum];

            for (int i = 0; i < MaxRoleNum; i++)
            {
                CurLifes[i] = PlayerPrefs.GetInt(saveRank360KeyCurLife + i, 1);
            }
        }
        else
        {
            for (int i = 0; i < MaxRoleNum; i++)
            {
                roleLevels[i] = PlayerPrefs.GetInt(saveKeyLevel + i, 0);
            }
            roleExps = new int[MaxRoleNum];

            for (int i = 0; i < MaxRoleNum; i++)
            {
                roleExps[i] = PlayerPrefs.GetInt(saveKeyExp + i, 0);
            }
            CurLifes = new int[MaxRoleNum];

            for (int i = 0; i < MaxRoleNum; i++)
            {
                CurLifes[i] = PlayerPrefs.GetInt(saveKeyCurLife + i, 1);
            }
        }

        
    }


    /// <summary>
    /// 是否是猴王
    /// </summary>
    /// <returns></returns>
    public bool isMonkeyKing() {
        // monkeyKingId and guangtouqiangId below are static and writable, so changing them changes
        // these checks for every caller.
        return roleId == monkeyKingId;
    }

    //是否是光头强
    public bool isGuangtouqiang()
    {
        return roleId == guangtouqiangId;
    }

    public static int monkeyKingId = 3;     //猴子 

    public static int guangtouqiangId = 8;  //光头强

    public void UpCurLife(int roleId)
    {
        // Adds one life, capped at MaxLifes for that role; the value is saved under the active
        // mode's key even when the cap blocked the increment.
        if (CurLifes[roleId] < MaxLifes[roleId])
            CurLifes[roleId]++;

        if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
        {
            PlayerPrefs.SetInt(saveRank360KeyCurLife + roleId, CurLifes[roleId]);
        }
        else
            PlayerPrefs.SetInt(saveKeyCurLife + roleId, CurLifes[roleId]);
    }

    public void UpCurLifeMax(int roleId)
    {
        CurLifes[roleId] = MaxLifes[roleId];
        if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
            PlayerPrefs.SetInt(saveRank360KeyCurLife + roleId, CurLifes[roleId]);
        else
            PlayerPrefs.SetInt(saveKeyCurLife + roleId, CurLifes[roleId]);
        // Calls OnEnable directly so an existing resurrection panel reruns it with the refilled
        // life.
        if(ResurrectionUI.self != null)
            ResurrectionUI.self.OnEnable();
    }

    //当前角色
    public GameObject CreateRole()
    {
        Debug.Log("roleId:" + roleId);
        // roleId indexes the roles prefab array directly, so it must be below roles.Length.
        return Instantiate(roles[roleId]) as GameObject;
    }

    public GameObject CreateRelayRole()
    {
        int targetID = DeathRelayManager.instance.GetRelayRoleID();
        Debug.Log("roleId:" + targetID);
        // A negative relay id falls back to role 0's prefab.
        if (targetID < 0)
            targetID = 0;
        return Instantiate(roles[targetID]) as GameObject;
    }

    void Update()
    {
    }

    public int GetRoleLevel(int id)
    {
        return roleLevels[id];
    }

    public int GetRoleExp(int id)
    {
        return roleExps[id];
    }

    public bool IsRoleUnlock(int roleId)
    {
        bool isbought = false;

        isbought = boughtRoles[roleId];
        return isbought;
    }

    public int getUnlockRoleId()
    {
        // Returns the first role not yet bought; role 0 is always bought, so a result of 0 means
        // none is left.
        for (int i = 0; i < boughtRoles.Length; i ++)
        {
            if (!boughtRoles[i])
                return i;
        }

        return 0;
    }


    public int GetNextLockId(int curId = 0)
    {
        // Draws 0 to 9: 0 to 2 (30%) return role 1; 3 or 4 (20%) look for an unbought role, and
        // only one found within the first five draws is returned; every other case keeps the
        // current role.
        int ran = UnityEngine.Random.Range(0, 10);
        if (ran<3)
        {
            return 1;
        }
        if (ran == 3 || ran == 4)
        {
            int howtimes = 0;
            int id = UnityEngine.Random.Range(0, MaxRoleNum);
            while (boughtRoles[id] && howtimes < 5)
            {
                howtimes++;
                id = UnityEngine.Random.Range(0, MaxRoleNum);
            }
            if (howtimes < 5)
                return id;
        }
        return roleId;//切到当前角色
    }

    public RoleConfig GetRoleConfig(int id)
    {
        return roleConfigs[id];
    }

    public bool IsSelected(int id)
    {
        return roleId == id;
    }

    public void BuyRole(int id)
    {
        // Sets the in-memory flag and saves it under the active mode's prefix.
        boughtRoles[id] = true;
        if( PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
        {
            PlayerPrefs.SetInt(saveRank360KeyBought + id, 1);
        }
        else
            PlayerPrefs.SetInt(saveKeyBought + id, 1);
    }

    public void SelectRole(int id)
    {
        roleId = id;
        PlayerPrefs.SetInt(saveKeyId, roleId);
    }

    public int GetRoleUnloack()
    {
        // Starts at 1 and skips index 0, counting role 0 as unlocked without reading it; with
        // roles 2 and 5 bought the result is 3.
        int count = 1;
        for (int i = 1; i < MaxRoleNum; i++)
        {
            if (boughtRoles[i])
                count++;
        }

        return count;
    }

    public float GetCoinAdd()
    {
        float add = 0.0f;
        // Bonus from the current role's life: 3 gives 0.1, 4 gives 0.3, 5 gives 1, anything else
        // 0.
        if (CurLifes[roleId] == 3)
            add = 0.1f;
        else if (CurLifes[roleId] == 4)
            add = 0.3f;
        else if (CurLifes[roleId] == 5)
            add = 1f;
        return add;
    }

    public bool IsRoleModelDownload(int roleI)
    {
        // Reports every model as present; the argument is not read.
        return true;
    }


    public float GetRoleScoreAdd()
    {
        // Only role 9 gets a score bonus, 0.1.
        if (roleId == 9)
            return 0.1f;
        return 0;
    }

    IEnumerator LoadRoleModel()
    {
        // Starts at index 9; each index first gets a null placeholder, so HasRoleModel stays false
        // until a load succeeds.
        for (int i = 9; i < roleConfigs.Length; i++)
        {
            if (!downLoadRoleModel.ContainsKey(i))
            {
                downLoadRoleModel.Add(i, null);
            }
			string url = serverURL + GetRoleAssetBundleFileName(i);
			// Loads only when the model is not held yet and this version is already in Unity's
			// cache; the coroutine yields until the WWW request finishes.
			if (!HasRoleModel(i) && Caching.IsVersionCached(url,modelVersion)) 
			{
				WWW www = WWW.LoadFromCacheOrDownload (url, modelVersion);
				// Wait for download to complete
				yield return www;
				// On an error the null placeholder stays in place.
				if (string.IsNullOrEmpty (www.error)) {
					downLoadRoleModel [i] = www.assetBundle.Load ("Playe_" + (i + 1)) as GameObject;
				}
			}
        }
    }

    public bool HasRoleModel(int id)
    {
        return downLoadRoleModel.ContainsKey(id) && downLoadRoleModel[id] != null;
    }


	/// <summary>
	/// Written only by SetRoleGetData and read by IsUnLockAll.
	/// </summary>
	bool isGetAllRoles=false;   

    /// <summary>
    /// 是否是特殊角色？如冰壶龙、尖刀龙
    /// </summary>
    public bool IsSpecialRole(int roleid)
    {
        // Only ids 10 and 11 count as special.
        return (roleid == 10 || roleid == 11);
    }
}
