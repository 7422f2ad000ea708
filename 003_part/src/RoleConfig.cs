/// <summary>
/// One role of RoleManager's rolesConfig table (one JSON line per role): its name, level cap,
/// description and special skill from Init, its life cap, and up to two prices "type_price"
/// (BuyCostType numbers: 1 coin, 2 diamond, 3 peach, 4 melon, 5 RMB; 0 where there is none).
/// </summary>
public class RoleConfig
{
    public string name = "";
    public int maxLevel;
    public string info = "";
    public string specialSkill = "";

    public int maxLife;

    public int price;
    public BuyCostType costType = BuyCostType.None;
    public int price2;
    public BuyCostType costType2 = BuyCostType.None;

    public void Init(string name, int maxLevel, string info, string skill)
    {
        this.name = name;
        this.maxLevel = maxLevel;
        this.info = info;
        this.specialSkill = skill;
    }
}
