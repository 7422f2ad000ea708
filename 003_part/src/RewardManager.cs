/*
 * Builds reward lists from PaymentManagerDemo's charge items and hands them out by position.
 * Initilize clears both lists, adds charge ids 36–41 to rewards and ids 39–40 to yiyuanRewards in
 * chargeItems order, then appends ids 16 and 22 to rewards in a second pass. Both lists start
 * empty, so Initilize has to run before any getter. The getters index these lists with counters
 * from RewardUI.instance, so their results depend on this order.
 */
using UnityEngine;
using System.Collections.Generic;
public class RewardManager
{
    /// <summary>
    /// Order of positions: the entries for ids 36–41 come first, then 16 and 22, each group in
    /// chargeItems order.
    /// </summary>
    public static List<RewardItem> rewards = new List<RewardItem>();
    /// <summary>
    /// Holds separate RewardItem objects for ids 39–40, which also appear in rewards.
    /// </summary>
    public static List<RewardItem> yiyuanRewards = new List<RewardItem>();
    public static void Initilize()
    {
        // Clearing first makes repeated calls rebuild the lists rather than add duplicates.
        yiyuanRewards.Clear();
        rewards.Clear();
        foreach (ChargeItem item in PaymentManagerDemo.instance.chargeItems)
        {
            ChargeItem chargeItem = item;
            if (chargeItem.chargeId >= 36 && chargeItem.chargeId <= 41)
            {
                // chargeAward is a comma-separated list of entries, and each entry is split on
                // '_'.
                string[] rewardArr = chargeItem.chargeAward.Split(",".ToCharArray());
                RewardItem rItem = new RewardItem();
                rItem.id = chargeItem.chargeId;
                rItem.rewardCount = rewardArr.Length;
                rItem.price = chargeItem.price;
                rItem.Dec = chargeItem.des;
                rItem.itemIDs = new int[rewardArr.Length];
                rItem.rewardValues = new int[rewardArr.Length];

                for (int i = 0; i < rewardArr.Length; i++)
                {
                    string rar = rewardArr[i];
                    string[] rewardInfoArr = rar.Split("_".ToCharArray());
                    // Entry forms: "1_X_Y" gives itemID X+50 and value Y ("1_2_500" gives 52 and
                    // 500). "8_X" gives itemID X+30 and value 1 ("8_3" gives 33). Any other "A_B"
                    // gives itemID A and value B. Missing parts throw IndexOutOfRangeException,
                    // and non-numeric parts throw FormatException.
                    if (rewardInfoArr[0] == "1")//金币
                    {
                        rItem.itemIDs[i] = int.Parse(rewardInfoArr[1]) + 50;
                        rItem.rewardValues[i] = int.Parse(rewardInfoArr[2]);
                    }
                    else if (rewardInfoArr[0] == "8")//宠物
                    {
                        rItem.itemIDs[i] = int.Parse(rewardInfoArr[1]) + 30;
                        rItem.rewardValues[i] = 1;
                    }
                    else
                    {
                        rItem.itemIDs[i] = int.Parse(rewardInfoArr[0]);
                        rItem.rewardValues[i] = int.Parse(rewardInfoArr[1]);
                    }

                }
                rItem.rewardIDs = chargeItem.chargeAward;
                rItem.confirmDec = chargeItem.confirmDes;
                rewards.Add(rItem);
            }

            // Not an else branch: ids 39 and 40 are parsed a second time, which gives distinct
            // objects in each list.
            if (chargeItem.chargeId >= 39 && chargeItem.chargeId <= 40)
            {
                string[] rewardArr = chargeItem.chargeAward.Split(",".ToCharArray());
                RewardItem rItem = new RewardItem();
                rItem.id = chargeItem.chargeId;
                rItem.rewardCount = rewardArr.Length;
                rItem.price = chargeItem.price;
                rItem.Dec = chargeItem.des;
                rItem.itemIDs = new int[rewardArr.Length];
                rItem.rewardValues = new int[rewardArr.Length];

                for (int i = 0; i < rewardArr.Length; i++)
                {
                    string rar = rewardArr[i];
                    string[] rewardInfoArr = rar.Split("_".ToCharArray());
                    if (rewardInfoArr[0] == "1")//金币
                    {
                        // Same entry parsing as in the block above.
                        rItem.rewardValues[i] = int.Parse(rewardInfoArr[2]);
                        rItem.itemIDs[i] = int.Parse(rewardInfoArr[1]) + 50;
                    }
                    else if (rewardInfoArr[0] == "8")//宠物
                    {
                        rItem.itemIDs[i] = int.Parse(rewardInfoArr[1]) + 30;
                        rItem.rewardValues[i] = 1;
                    }
                    else
                    {
                        rItem.itemIDs[i] = int.Parse(rewardInfoArr[0]);
                        rItem.rewardValues[i] = int.Parse(rewardInfoArr[1]);
                    }

                }
                rItem.rewardIDs = chargeItem.chargeAward;
                rItem.confirmDec = chargeItem.confirmDes;
                yiyuanRewards.Add(rItem);
            }
        }
        // Second pass, so ids 16 and 22 always follow the 36–41 group, wherever they sit in
        // chargeItems.
        foreach (ChargeItem item in PaymentManagerDemo.instance.chargeItems)
        {
            ChargeItem chargeItem = item;
            if (chargeItem.chargeId == 16 || chargeItem.chargeId == 22)
            {
                string[] rewardArr = chargeItem.chargeAward.Split(",".ToCharArray());
                RewardItem rItem = new RewardItem();
                rItem.id = chargeItem.chargeId;
                rItem.rewardCount = rewardArr.Length;
                rItem.price = chargeItem.price;
                rItem.Dec = chargeItem.des;
                rItem.itemIDs = new int[rewardArr.Length];
                rItem.rewardValues = new int[rewardArr.Length];

                for (int i = 0; i < rewardArr.Length; i++)
                {
                    string rar = rewardArr[i];
                    string[] rewardInfoArr = rar.Split("_".ToCharArray());
                    if (rewardInfoArr[0] == "1")//金币
                    {
                        rItem.itemIDs[i] = int.Parse(rewardInfoArr[1]) + 50;
                        rItem.rewardValues[i] = int.Parse(rewardInfoArr[2]);
                    }
                    else if (rewardInfoArr[0] == "8")//宠物
                    {
                        rItem.itemIDs[i] = int.Parse(rewardInfoArr[1]) + 30;
                        rItem.rewardValues[i] = 1;
                    }
                    else
                    {
                        rItem.itemIDs[i] = int.Parse(rewardInfoArr[0]);
                        rItem.rewardValues[i] = int.Parse(rewardInfoArr[1]);
                    }
                }

                rItem.rewardIDs = chargeItem.chargeAward;
                rItem.confirmDec = chargeItem.confirmDes;
                rewards.Add(rItem);
            }
        }
    }

    public static RewardItem TestGetItem()
    {
        // Fixed position 4, which is the fifth item added.
        return rewards[4] ;
    }
    public static RewardItem GetRewardItem()
    {
        // The first gift (count 0) returns rewards[0]. Later gifts pick Random.Range(5, 8),
        // meaning index 5, 6 or 7, which needs at least eight items in the list.
        Debug.Log("count----------------" + RewardUI.instance.getGameGiftCount);


        int index;
        int count = RewardUI.instance.getGameGiftCount;
        if (count == 0)
            return rewards[0];
        else
            index = Random.Range(5, 8);
        Debug.Log("index -----4 5 6-------------" + index);
        return rewards[index];
    }

    public static RewardItem GetYiyuanRewardItem()
    {
        // Steps through yiyuanRewards by RewardUI's count and stays on the last entry once the
        // count passes the end. With an empty list, Count - 1 is -1 and the indexer throws.
        if (RewardUI.instance.getYiyuanCount < yiyuanRewards.Count)
        {
            return yiyuanRewards[RewardUI.instance.getYiyuanCount];
        }
        else
            return yiyuanRewards[yiyuanRewards.Count - 1];
    }
}
