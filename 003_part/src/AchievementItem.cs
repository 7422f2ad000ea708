using System.Xml.Serialization;

/// <summary>
/// One achievement of the list (a row of AchievementConfig): reach quantity of its type, in one
/// run or in total (isTotal), to earn achievePoint points.
/// </summary>
public class AchievementItem
{
	public string name;
	public AchievementType type;
	public int quantity;
	public bool isTotal;
	public int achievePoint;

	// Reached already; kept in PlayerPrefs, not in the config.
	[XmlIgnore]
	public bool isComplete;
}
