/*
 * Holds death relay state as a static instance assigned in Awake. It loads the daily free count
 * and the infinite-use flag from PlayerPrefs. Other code sets the join and role-selection flags,
 * and IsCanDeathRelay consumes one use.
 */
using UnityEngine;
using System.Collections.Generic;

public class DeathRelayManager : MonoBehaviour {

    public static DeathRelayManager instance;

    public int todayFreeCount;
    //是否参加死神接力活动
    public bool isJoinDeathRalay;
    public bool isCanJoinDeatRelay;
    //是否成功选择了角色
    public bool isSuccessSelected;
    /// <summary>
    /// This ID is one-based, matching the dictionary keys below. IsSameRole and GetRelayRoleID
    /// subtract 1 to compare it with zero-based role IDs.
    /// </summary>
    public int selectedRoleID;
    public bool isDeathUIBuyRole; 
    public bool isDeathUIBuyInfinite;

    public bool isInfiniteCount;

    /// <summary>
    /// Keyed by role ID 1 to 9, with the same keys as roleNames.
    /// </summary>
    public Dictionary<int, string> touxiangSpriteNames = new Dictionary<int,string>() { 
       {1,"toux_xd"},
       {2, "toux_x2"},
       {3, "toux_sd"},
       {4, "toux_swk"},
       {5, "toux_xm"},
       {6, "toux_lxl"},
       {7, "toux_yhy"},
       {8, "toux_hd"},   
       {9, "portrait3"}   
    };

    public Dictionary<int, string> roleNames = new Dictionary<int, string>() { 
       {1,"熊大"},
       {2, "熊二"},
       {3, "圣诞熊"},
       {4, "美熊王"},
       {5, "功夫熊大"},
       {6, "李小熊"},
       {7, "太空熊"},
       {8, "海盗熊"},   
       {9, "光头强"}   
    };

    public bool isUsed = false;

	public void Awake()
    {
        instance = this;
        // Reads 0 when no count has been saved.
        todayFreeCount = PlayerPrefs.GetInt("todayDeathRelayFreeCount");
        isInfiniteCount = PlayerPrefs.GetInt("InfiniteCount", 0) == 1;
    }

    public bool IsFreeCountOrInfiniteCount()
    {
        return isInfiniteCount || todayFreeCount > 0;
    }

    public bool IsSelectedRelayRole()
    {
        return isSuccessSelected;
    }

    public bool IsSameRole()
    {
        return selectedRoleID - 1 == RoleUI.self.curRoleId;   
    }

    public void BuySuccessInfiniteCount()
    {
        PlayerPrefs.SetInt("InfiniteCount", 1);
        // The flag is stored in PlayerPrefs and then read back. If the purchase was started from
        // the death relay UI, that UI's OnSure runs while it is active.
        instance.isInfiniteCount = PlayerPrefs.GetInt("InfiniteCount", 0) == 1;
        if(instance.isDeathUIBuyRole || instance.isDeathUIBuyInfinite)
        {
            if (DeathrelayUI.instance != null && DeathrelayUI.instance.gameObject.activeInHierarchy) 
               DeathrelayUI.instance.OnSure();
        }
       
    }

    public bool IsCanDeathRelay()
    {
        if(isJoinDeathRalay)
        {
            //送的死亡接力的机会使用光了就用购买的机会
           if (todayFreeCount > 0 || isInfiniteCount)
           {
               // The join flag is cleared, so each join grants at most one relay.
               isJoinDeathRalay = false;
               // The free count is decremented even when access comes from the infinite flag, so 0
               // becomes -1.
               PlayerPrefs.SetInt("todayDeathRelayFreeCount", todayFreeCount - 1);
               todayFreeCount = PlayerPrefs.GetInt("todayDeathRelayFreeCount");
               return true;
           }

        }
        return false;
    }
    
    public int GetRelayRoleID()
    {
        return selectedRoleID - 1;
    }
}
