/// <summary>
/// Gives each purchasable item an explicit numeric charge id. Ids fall in separate ranges rather
/// than following declaration order. BuyType reuses two of them as its top-up values.
/// </summary>
public enum ChargeItemEnum
{

    购买无限接力 = 14,

    //购买金币
    购买20钻石 = 15,
    购买60个钻石5000金币 =16,
    购买70钻石 =17,
    购买140钻石 = 18,
    购买600钻石 = 19,


    死亡复活 = 501,
    首次死亡复活=502,

    一键满级 = 21,
    道具礼包 = 22,
    升级人物到3级 = 23,
    升级人物到4级 = 24,
    升级人物到5级 = 25,
    购买5000金币 = 26,
    购买人物大礼包 = 29,
    购买60蜂蜜 = 30,
    购买60苹果 = 31,
    购买50000金币 = 32,
    购买VIP = 33,

    /// <summary>
    /// These ids break from the 14–41 block nearby. Every value is explicit, so reordering or
    /// inserting entries never shifts another id, but a new entry must take an unused number.
    /// </summary>
    购买1200个钻石 = 51,
    购买3000钻石 = 52,
    购买998钻石 = 53,

    //购买宠物食物
    购买5个宠物食物 = 701,
    购买40个宠物食物 = 702,

    //购买道具
    购买安全帽 = 801,
    购买吸铁石 = 802,
    购买开场飞行 = 803,
    购买单局双倍金币 = 804,

    抽奖=805,
    购买金宝箱 =806,
    砸金蛋 = 811,
    砸金蛋改 = 812,

    //购买人物
    解锁熊 = 600,
    解锁熊二 = 601,
    解锁圣诞熊 = 602,
    解锁美熊王 = 603,
    /// <summary>
    /// 604 is skipped in the 600–612 unlock run, so role 4 maps to 600 + 4 + 1 = 605 rather than
    /// 604.
    /// </summary>
    解锁功夫熊大 = 605,
    解锁李小熊 = 606,
    解锁太空熊 = 607,
    解锁海盗熊 = 608,
    解锁光头强 = 609,
    解说动感熊大 = 610 ,
    解锁吉祥熊大 = 611 ,
    解锁如意熊二 = 612 ,
    // RoleUI: role i is ROLE_COUPON + i (+1 from role 4 on)
    ROLE_COUPON = 解锁熊,

    //鞋子
    鞋子一键满级 = 628,

    //翻牌获取全部
    翻牌全部获取 = 910,
    //购买珍珠
    购买珍珠60 =650,
    购买珍珠160=651,

    //购买全部人物
    购买所有角色电信卡 = 80,
    购买VIP电信卡 = 81,

    限时礼包 = 37, 
    恶魔礼包 = 38,
    宠物喂养礼包 = 39,
    豪华喂养礼包 = 40,
    战斗礼包 = 41,
    宠物一键满级 = 60,

    全民钻石竞技 = 401,
    全民金币竞技 = 402,
    个人金币竞技 = 403,
    个人钻石竞技 = 405,
    复仇赛 = 407,

    争霸赛金币 = 750,
    争霸赛钻石 = 751,

    勋章升级 = 520,
    勋章进阶 = 521,


}






/// <summary>
/// Values are implicit, so NONE is 0 and PEACH is 5, and inserting a member shifts every later
/// value.
/// </summary>
public enum CharageItemPayType
{
    NONE,
    COIN,
    DIAMAND,
    CHARGE,
    MELON,
    PEACH,

}





public enum ShowUIType
{
    
    FromGameRun,
    FromyiyuanLibao,
    FromPetShop
}
