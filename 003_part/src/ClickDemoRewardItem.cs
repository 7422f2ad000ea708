/// <summary>
/// 道具奖励配置文件类 XmlReSerializer只支持public 类
/// </summary>
public class ClickDemoRewardItem {
    /// <summary>
    /// A percent out of 100 tested against a 0–99 roll; the four prop rates act as cumulative
    /// thresholds on a second roll.
    /// </summary>
    public int coinRate = 20;
    public int prop1Rate = 20;
    public int prop2Rate = 20;
    public int prop3Rate = 20;
    public int prop4Rate = 20;
    /// <summary>
    /// Exclusive upper bounds for Random.Range(1, max), so 100 yields 1–99.
    /// </summary>
    public int maxCoinCount = 100;
    public int maxProp1Count = 10;
    public int maxProp2Count = 10;
    public int maxProp3Count = 10;
    public int maxProp4Count = 10;
}
