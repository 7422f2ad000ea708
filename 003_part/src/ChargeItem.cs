/// <summary>
/// One real-money charge of the ChargeConfig table: the id the payment SDK bills, its price in
/// yuan, the texts shown before paying and the award string granted when it is paid
/// ("type_count" or "1_propId_count", comma-separated, as WordConfig.addUserItem reads it).
/// </summary>
public class ChargeItem
{
    public int chargeId;
    public float price;
    public string des = "";
    public string confirmDes = "";
    public string chargeAward = "";

    /// <summary>
    /// How many of award type awardType (2 coins, 3 diamonds ...) the award string grants.
    /// </summary>
    public int GetAwardCount(int awardType)
    {
        int count = 0;
        if (string.IsNullOrEmpty(chargeAward))
            return count;
        foreach (string part in chargeAward.Split(','))
        {
            string[] typeAndCount = part.Split('_');
            if (typeAndCount.Length == 2 && typeAndCount[0] == awardType.ToString())
                count += int.Parse(typeAndCount[1]);
        }
        return count;
    }
}
