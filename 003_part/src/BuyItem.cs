using System.Collections.Generic;

/// <summary>
/// One purchase of the BuyConfig table, found by its id (a ChargeItemEnum value or an id the UI
/// computes, such as 600+role). Its price is in game currency (coin, diamand, melon, peach; 0 where
/// that currency is not accepted) and/or in real money through the charge chargeId. award is the
/// award string granted when it is paid in game currency.
/// </summary>
public class BuyItem
{
    public int id;
    public int chargeId;
    public int coin;
    public int diamand;
    public int melon;
    public int peach;
    public string award = "";

    /// <summary>
    /// The first price of the item and its currency, in the order the purchase router tries them
    /// (melon, peach, coin, diamond, then real money).
    /// </summary>
    public float getPrice1()
    {
        List<KeyValuePair<BuyCostType, float>> prices = GetPrices();
        return prices.Count > 0 ? prices[0].Value : 0f;
    }

    public BuyCostType getCostType1()
    {
        List<KeyValuePair<BuyCostType, float>> prices = GetPrices();
        return prices.Count > 0 ? prices[0].Key : BuyCostType.None;
    }

    /// <summary>
    /// The second price (the alternative to the first), 0 when the item has one price only.
    /// </summary>
    public float getPrice2()
    {
        List<KeyValuePair<BuyCostType, float>> prices = GetPrices();
        return prices.Count > 1 ? prices[1].Value : 0f;
    }

    public BuyCostType getCostType2()
    {
        List<KeyValuePair<BuyCostType, float>> prices = GetPrices();
        return prices.Count > 1 ? prices[1].Key : BuyCostType.None;
    }

    private List<KeyValuePair<BuyCostType, float>> GetPrices()
    {
        List<KeyValuePair<BuyCostType, float>> prices = new List<KeyValuePair<BuyCostType, float>>();
        if (melon > 0)
            prices.Add(new KeyValuePair<BuyCostType, float>(BuyCostType.Melon, melon));
        if (peach > 0)
            prices.Add(new KeyValuePair<BuyCostType, float>(BuyCostType.Peach, peach));
        if (coin > 0)
            prices.Add(new KeyValuePair<BuyCostType, float>(BuyCostType.Coin, coin));
        if (diamand > 0)
            prices.Add(new KeyValuePair<BuyCostType, float>(BuyCostType.Diamond, diamand));
        ChargeItem charge = PaymentManagerDemo.instance != null ? PaymentManagerDemo.instance.getChargeItem(chargeId) : null;
        if (charge != null && charge.price > 0)
            prices.Add(new KeyValuePair<BuyCostType, float>(BuyCostType.RMB, charge.price));
        return prices;
    }
}
