/*
 * Keeps a static pool of card rewards loaded from the "cardCfg" config and draws from it.
 * Initilize loads the pool once. The loader's update callback reloads it when that config changes.
 * GetRandomCard picks one entry by cumulative rate, or several distinct entries while skipping
 * excluded ids. CreateDefaultCfg writes a three-entry default config.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class CardManager
{
    /// <summary>
    /// 配置文件名称，每个劵的内容都应该配在这里
    /// </summary>
    private const string CFG_NAME = "cardCfg";

    /// <summary>
    /// 劵的内容条目列表
    /// </summary>
    private static List<CardItem> items = new List<CardItem>();
    public static int cardType;

    public static void Initilize()
    {
        if(items == null || items.Count == 0)
        { 
            LoadCfg();
        }
    }

    /// <summary>
    /// 从资源目录读取配置
    /// </summary>
    private static void LoadCfg()
    {


        List<CardItem> tmp = new List<CardItem>();
        // OnCfgUpgradeResult is passed as the update callback. The current list is replaced only
        // when tmp ends up non-empty, so an empty load keeps the previous pool.
        FileUtil.loadConfig<List<CardItem>>(CFG_NAME, ref tmp,OnCfgUpgradeResult,false);

        if (tmp.Count > 0)
        {
            int len = tmp.Count;
            items.Clear();
            for (int i = 0; i < len; ++i)
            {
                CardItem item = tmp[i];
                item.Parse();
                
                items.Add(item);
            }
        }

    }

    /// <summary>
    /// 获得一个随机内容
    /// </summary>
    /// <returns></returns>
    public static CardItem GetRandomCard()
    {
        // Rates act as percentage weights: the first entry whose running total reaches a roll in
        // [0, 100] wins. Example: rates 20, 30 and 50 with a roll of 35 give totals of 20 and then
        // 50, so the second entry is chosen. null comes back if the rates add up to less than the
        // roll.
        int len = items.Count;
        CardItem itm;
        float range = UnityEngine.Random.Range(0f, 100f);
        float count = 0f;
        for (int i = 0; i < len; ++i)
        { 
            itm = items[i];
            count += itm.rate;
            if (count >= range)
            { 
                return itm;
            }
        }
        return null;
    }

    /// <summary>
    /// Draws random entries from a copy of the pool. Entries that are excluded or already chosen
    /// are removed from the copy, so they are not drawn again. The loop only ends once nums entries
    /// are collected, so the pool needs at least nums entries outside exceptIds.
    /// </summary>
    public static List<CardItem> GetRandomCard(int nums,List<int> exceptIds)
    {
        List<CardItem> resultList = new List<CardItem>();
        
        List<CardItem> tmpItems = new List<CardItem>();
        tmpItems.AddRange(items);
        
        int count = tmpItems.Count;

        while (resultList.Count < nums)
        {
            CardItem item = tmpItems[UnityEngine.Random.Range(0, tmpItems.Count)];
            if (exceptIds.Contains(item.id) || resultList.Contains(item))
            {
                tmpItems.Remove(item);
            }
            else
            {
                resultList.Add(item);
            }
        }

        return resultList;
    }

    private static void OnCfgUpgradeResult(string cfgName)
    {
        if (cfgName == CFG_NAME)
        {
            LoadCfg();
        }
    }

    public static void CreateDefaultCfg()
    {
       
        List<CardItem> items = new List<CardItem>();
        items.Add(new CardItem());
        items.Add(new CardItem());
        items.Add(new CardItem());
        
        FileUtil.writeConfigToFile<List<CardItem>>(CFG_NAME, items,false);



    }



}
[Serializable]
public class CardItem
{
    /// <summary>
    /// The rate field is the weight, out of 100, used by the single-card draw.
    /// </summary>
    public int id = 0;
    public string itemId = "";
    public int count = 0;
    public float rate = 0;

    public void Parse()
    {
    }
}
