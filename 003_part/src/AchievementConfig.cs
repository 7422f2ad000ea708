/// <summary>
/// The shipped achievement config (Resources/AchievementConfig.xml): the achievement list and the
/// point milestones with their reward strings ("type_id_count,..." as WordConfig grants them).
/// </summary>
public class AchievementConfig
{
	public AchievementItem[] achievementList;
	public int[] rewardNeed;
	public string[] rewardStr;
}
