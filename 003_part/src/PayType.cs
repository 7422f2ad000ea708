/// <summary>
/// Purchase ids the shop buttons pass to the purchase routers. drawCoin is the coin pack that
/// PaymentManagerDemo sells for real money; the others are the iOS ids of IOSPaymentManager
/// (goldPackage + n is the n-th App Store product, 1..6).
/// </summary>
public enum PayType
{
    goldPackage = 0,
    drawCoin = (int)ChargeItemEnum.购买5000金币,
    helmetTen = (int)PaymentBaseSDK.CostType.HELMET,
    magnetTen = (int)PaymentBaseSDK.CostType.MAGNET,
    startFlyTen = (int)PaymentBaseSDK.CostType.INVINCIBLE,
    coinTwoFiveTen = (int)PaymentBaseSDK.CostType.MULTCOIN,
    gift = (int)PaymentBaseSDK.CostType.COIN_10000,
    rolePackage = (int)PaymentBaseSDK.CostType.EVERYDAY,
    rolePackageExtra = (int)PaymentBaseSDK.CostType.ITEM_PACKGE,
}
