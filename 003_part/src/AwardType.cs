/// <summary>
/// The currency a price is paid in, numbered as the award strings number it ("2_n" coins,
/// "3_n" diamonds), so config prices "type_n" cast straight to it. The other names are the ones
/// other screens use for the same two currencies.
/// </summary>
public enum AwardType
{
    None = 0,
    COIN = 2,
    DIAMOND = 3,
    coin = COIN,
    gold = DIAMOND,
    金币 = COIN,
    钻石 = DIAMOND,
}
