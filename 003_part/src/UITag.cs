/// <summary>
/// Labels for UI screens and panels. Values are implicit, starting at zero with None and following
/// declaration order, so inserting or reordering members changes every later value; some member
/// names are not English.
/// </summary>
public enum UITag
{
    None,
    ChooseRoleUI,
    VipShopUI,
    TurnCardUI,
    RewardUIGame,
    RewardUIYiYuan,
    GuangtouqiangUI,
    VipGiftGroupUI,
    RoleGiftGroupUI,
    ShopUI,
    JewelUITag,
    JewelShopUITag,
    JewelLackUITag,
    JewelResultUITag,
    PushEggUI,
    ChallengeNewUITag,
    SmallGiftUITag,
    MainUITag,
    ScoreCountUITag,
    ResurrectionUITag,
    PetShopUITag,
    ChristmasRewardUITag,
    PetChristmasRewardUITag,
    SecondAnniversaryUITag,
    VipShopUI_FromManiPanel,
    VipShopUI_FromRolePanel,
    RedenvelopUITag,
    购买蜂蜜_苹果,
    LimitGift,
    鞋子界面,
    鞋子礼包界面,
    人物礼包推送界面_ShowGiftBoxPushUI,
}
