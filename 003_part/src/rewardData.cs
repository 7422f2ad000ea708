/*
 * Holds the slot widget pair filled by ClickDemoUI's reward panel and the per-type total record
 * kept in its reward list.
 */
using System;
using UnityEngine;

/// <summary>
/// 点渐涨奖励集合中元素类
/// </summary>
[Serializable]
public class Containner {
    public UISprite uiSprite;
    public UILabel uiLable;

    public ClickRewardType clickRewardType = ClickRewardType.None;

    public void setPic(string spriteName) {
        uiSprite.spriteName = spriteName;
    }

    public void setText(int num) {
        // A count of 5 is shown as "x5".
        uiLable.text = "x" + num;
    }
}

/// <summary>
/// 渐涨点击界面渐涨奖励物品存储类
/// </summary>
public class rewardItem {
    public ClickRewardType rewardType;      // 奖励类型
    public int num;                         // 奖励数量
}
