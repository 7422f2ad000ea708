/// <summary>
/// Values are persisted ids; 5 is unused and existing numbers must not shift.
/// </summary>
public enum AchievementType
{
      RUN_SCORE = 1,//跑酷积分
      COLLECT_COIN = 2,//收集金币数量
      RUN_DISTANCE = 3,//奔跑距离(里程)
      START_GAME_COUNT = 4,//游戏启动次数
      OWN_ROLE_COUNT = 6,//拥有人物数量
      KICK_ANIMAL_COUNT = 7,//脚踢仔的数量
      USE_ITEM_COUNT = 8,//使用道具数量
      DEFEAT_BOSS_COUNT=9,//击败BOSS数量
}

/// <summary>
/// Members have implicit values, so inserting one renumbers those after it.
/// </summary>
public enum BuyType
{
    None,
    AddDiamond,
    AddSuperGift,
    AddSellPayment,
    AddPetEggFood,
    // The coin and diamond top-ups offered when a currency runs short (charge ids).
    CoinNotEnough = (int)ChargeItemEnum.购买5000金币,
    GoldNotEnough = (int)ChargeItemEnum.购买70钻石
}
public enum BuyFromType
{
    None,
    CoinShop
}
public enum BuyVipFromType
{
    None,
    VipGiftUI,
    TurnCardUI,
    VipShopUI
}
public enum BuyAllRoleType
{
    None,
    RoleGiftUI,
    RoleButton
}
