using UnityEngine;

/// <summary>
/// Buy ids of the two pearl packs; callers cast them to int for GetBuyCount, GetBuyPrice and
/// BuyPearlWithMoney, which look them up in the payment buy config.
/// </summary>
public enum JewelConst
{
    BUY_650 = 650,  //小包珍珠
    BUY_651 = 651,  //大包珍珠
}
