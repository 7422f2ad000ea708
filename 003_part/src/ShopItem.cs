/// <summary>
/// One entry of the ShopConfig grid in the charge shop: the purchase it starts (chargeId, a
/// BuyConfig id) and the texts and icon of its ShopItemUI row. chargePriceDes is replaced by the
/// charge's own price when the charge table has it.
/// </summary>
public class ShopItem
{
    public int chargeId;
    public string titleDes = "";
    public string chargeDes = "";
    public string chargePriceDes = "";
    public string spriteName = "";
}
