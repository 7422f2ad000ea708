/*
 * Picks and opens gift push panels per page from a server string. TryShow lazily parses
 * giftServerCfg into per-page lists of ShowGiftItem. It then rolls 0 to 99 against the running sum
 * of each entry's showRate. If the chosen entry still has views left, it asks OpenGiftUIByType to
 * check that gift's condition and open its panel. A view is counted only when that method returns
 * true, and counts exist only in memory on the parsed items.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 显示礼包管理类，
/// 所有礼包显示统一使用这个类
/// </summary>
public class ShowGiftsBoxManager : MonoBehaviour
{

    /// <summary>
    /// Falls back to a scene search when Awake has not yet set the field.
    /// </summary>
    public static ShowGiftsBoxManager Instance
    {

        get
        {
            if (_instance == null)
            {
                _instance = Object.FindObjectOfType<ShowGiftsBoxManager>();               
            }
            return _instance;
        }


    }

    void Awake()
    {
        // Kept across scene loads, so parsed configs and view counts persist for the session.
        DontDestroyOnLoad(this.gameObject);
        _instance = this;
    }

    static ShowGiftsBoxManager _instance = null;



    Dictionary<int, List<ShowGiftItem>> configs = new Dictionary<int, List<ShowGiftItem>>();
    // type _ union _ rate ， _ union _ rate ，以逗号分开不同界面的礼包
    internal string giftServerCfg = "";
    /// <summary>
    /// Holds the last string read by TryReadServerConfig.
    /// </summary>
    public static string serverData = ""; 
    void TryReadServerConfig()
    {
        // Parses once: a non-empty dictionary counts as already read, so later changes to
        // giftServerCfg are ignored.
        if (configs != null && configs.Count > 0)
            return;
        serverData = giftServerCfg;
        // An empty string leaves configs empty, so parsing is retried on every TryShow.
        if (string.IsNullOrEmpty(serverData))
            return;
        // Entries are comma separated, each written as type_page_rate_times; for example 6_2_30_3
        // makes gift type 6 on page 2 with weight 30, shown at most 3 times.
        string[] split = serverData.Split(',');
        foreach (var item in split)
        {
            string[] str = item.Split('_');
            ShowGiftItem gift = new ShowGiftItem();
            // A field that fails to parse is left at zero.
            int.TryParse(str[0], out gift.giftType); 
            int.TryParse(str[1], out gift.pageId);
            int.TryParse(str[2], out gift.showRate);
            int.TryParse(str[3], out gift.showTimes);
            // Several entries may share a page, and their order in the string sets their order in
            // the cumulative roll.
            if (!configs.ContainsKey(gift.pageId))
            {
                configs[gift.pageId] = new List<ShowGiftItem>();
            }
            configs[gift.pageId].Add(gift);
        }

    }
   
    public void TryShow(GiftPushPageId pageId)
    {
        TryReadServerConfig();
        if (configs.ContainsKey((int)pageId))
        {
            var list = configs[(int)pageId];
            // The integer overload excludes the upper bound, so result runs from 0 to 99.
            int result = Random.Range(0, 100);
            int sum = 0;
            ShowGiftItem gift = null;
            // With rates 30 and 50, results 0–29 pick the first entry, 30–79 the second, and 80–99
            // pick none, so nothing is shown.
            for (int i = 0; i < list.Count; i++)
            {
                sum += list[i].showRate;
                if (result < sum)
                {
                    gift = list[i];
                    break;
                }
            }
            // The count rises only when the panel actually opened, so a failed condition does not
            // use up a view.
            if (gift != null && gift.showTimes > gift.alreadyShowTimes)
            {
                if (OpenGiftUIByType((ShowBoxGiftType)gift.giftType))
                {
                    gift.alreadyShowTimes++;
                }
            }
            else if (gift != null)
            {
                // Reached when the roll picked an entry whose view cap is already used up.
                Debug.LogError(pageId.ToString() + "=>" + (ShowBoxGiftType)gift.giftType + " 超过显示的最大次数");
            }
        }

       

    }


    /// <summary>
    /// Returns true when the gift counts as shown. Each case opens its panel only when its own
    /// condition holds, such as the main UI being active, a role still being locked, the monthly
    /// pack not yet bought, or shoes not all unlocked.
    /// </summary>
    static bool OpenGiftUIByType(ShowBoxGiftType type)
    {
        Debug.LogError("OpenGiftUIByType , " + type);
        switch (type)
        {
            case ShowBoxGiftType.人物礼包:
                // MainUI.self is checked before use because the main UI may not exist yet.
                if (MainUI.self != null && MainUI.self.gameObject.activeSelf && !RoleManager.self.IsUnLockAll())
                {
                    UIManager.self.ShowPanel(UIManager.self.roleGiftGroup, true);
                    return true;
                }
                break;
            case ShowBoxGiftType.vip礼包:
                if (MainUI.self != null && MainUI.self.gameObject.activeSelf && VipManager.instance.getVipLevel() <= 0)
                {
                    UIManager.self.ShowPanel(UIManager.self.vipGiftGroup, true);
                    return true;
                }
                break;
            case ShowBoxGiftType.优惠礼包:
                if (PlatformSDKManager.instance.aldeniaSdk.IsShowSmallAmountGift(1))
                {
                    UIManager.self.ShowPanel(UIManager.self.LimitGiftUI, true);
                    return true;
                }
                break;

            case ShowBoxGiftType.功夫熊大礼包:
                if (!RoleManager.self.IsRoleUnlock(4))
                {
                    return true;
                }
                break;
            case ShowBoxGiftType.光头强礼包:
                if (!RoleManager.self.IsRoleUnlock(8))
                {
                    ShowGiftBoxPushUI.Show(ShowBoxGiftType.光头强礼包);
                    return true;
                }
                break;
            case ShowBoxGiftType.动感熊大礼包:
                if (!RoleManager.self.IsRoleUnlock(9))
                {
                    ShowGiftBoxPushUI.Show(ShowBoxGiftType.动感熊大礼包);
                    return true;
                }
                break;
            case ShowBoxGiftType.联通包月礼包:
                if (!CUPayMonthlyUI.IsAlreadyBuy())
                {
                    CUPayMonthlyUI.Show();
                    return true;
                }
                break;
            case ShowBoxGiftType.鞋子礼包:
                if (!PlayerData.self.IsShoesAllUnlock())
                {
                    ShoesGiftUI.Show();
                    return true;
                }
                break;

        }
        // Types without a case, and failed conditions, return false, so TryShow counts no view.
        return false;

    }


}

/// <summary>
/// One parsed entry of the server string, holding the four values in string order.
/// </summary>
public class ShowGiftItem
{
    public int giftType;
    public int pageId;
    public int showRate;
    public int showTimes;


    /// <summary>
    /// Not read from the string; counts views during the session only.
    /// </summary>
    internal int alreadyShowTimes = 0;
}
