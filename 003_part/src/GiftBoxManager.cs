/*
 * A lazily created singleton that decides whether to show the double gift popup for a page.
 * serverData is parsed once into per-page entries: comma-separated records with underscore fields
 * giftType_pageId_showRate_showTime. TryShow stops when the saved flag isClickChargeDrawed is 1.
 * It also stops once the session show count reaches the page's showTime, and otherwise shows the
 * popup on a percent roll.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DoubleGiftBoxManager
{
    private static DoubleGiftBoxManager _instance = null;
    public static DoubleGiftBoxManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DoubleGiftBoxManager();
            }
            return _instance;
        }
    }

    Dictionary<GiftPushPageId, DoubleGiftBoxItem> configs = new Dictionary<GiftPushPageId, DoubleGiftBoxItem>();
    internal string serverData = "";
    private int alreadyShowTimes = 0;

    private DoubleGiftBoxManager()
    {
    }

    private void TryReadServerConfig()
    {
        // Parsing happens once; later changes to serverData are ignored once configs holds
        // entries.
        if (configs != null && configs.Count > 0) return;
        if (string.IsNullOrEmpty(serverData)) return;
        string data = serverData;
        String[] delGiftBox = data.Split(',');
        foreach (String itemStr in delGiftBox)
        {
            String[] strPage = itemStr.Split('_');
            DoubleGiftBoxItem item = new DoubleGiftBoxItem();
            // "1_3_50_2" gives a free gift for page 3 at 50% with up to 2 shows; a record with
            // fewer than four fields throws, and unparsable fields become 0.
            int.TryParse(strPage[0], out item.giftType);
            int.TryParse(strPage[1], out item.pageId);
            int.TryParse(strPage[2], out item.showRate);
            int.TryParse(strPage[3], out item.showTime);
            // A repeated page id keeps the last record.
            configs[(GiftPushPageId)item.pageId] = item;
        }
    }

    public void TryShow(GiftPushPageId pageId)
    {
        TryReadServerConfig();
        DoubleGiftBoxItem item = null;

        bool isClickChargePurchase = PlayerUtils.GetInt("isClickChargeDrawed", 0) == 1;
        if (isClickChargePurchase) return;

        if (configs.TryGetValue(pageId, out item))
        {
            if (item != null)
            {
                // One counter covers all pages, so shows on any page use up the limit.
                if (alreadyShowTimes >= item.showTime) return;
                int r = UnityEngine.Random.Range(0, 100);
                // The roll is 0–99, so showRate 50 shows half the time and 100 always shows.
                if (r >= item.showRate) return;

                // 弹出任意一个礼包界面。1免费，2收费
                if (item.giftType == 1)
                {
                    DoubleGiftBoxUI.Show(pageId, false, true);
                }
                else
                {
                    // Both types open a free page first; type 2 sets isNextGift, so the follow-up
                    // page is paid.
                    DoubleGiftBoxUI.Show(pageId, true, true);
                }
                
                alreadyShowTimes++;
            }
        }
    }
}

class DoubleGiftBoxItem
{
    public int pageId;
    public int giftType;

    public int showRate;
    public int showTime;
}
