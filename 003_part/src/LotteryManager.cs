using UnityEngine;




public enum lotteryLine
{
    左边 = 0,
    中间 = 1,
    右边 = 2,
}

/// <summary>
/// 换角色 抽奖
/// </summary>
public class ChangeRoleData 
{
    public GameObject obj;
    public Animation ani;
    public GameObject honeypot;
    public GameObject shoes;
}


/// <summary>
/// 支付领取状态
/// </summary>
public enum PayReceiveType
{
    待购买 = 0,
    待领取 = 1,
    已领取 = 2,
}

/// <summary>
/// 推送 礼包类型
/// </summary>
public enum PushGiftType
{
    None = 0,
    专属钻石礼包 = 16,
    道具礼包 = 22,
    特惠礼包 = 37,
    宠物喂养礼包 = 39,
    豪华喂养礼包 = 40,
    战斗礼包 = 41,
}
