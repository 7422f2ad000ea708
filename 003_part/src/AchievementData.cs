/// <summary>
/// The player's achievement counters: the points earned and the running totals the achievements
/// of each type are measured against.
/// </summary>
public class AchievementData
{
	public int achievementPoint;
	public int totalScore;
	public int totalCollectCoin;
	public int totalDistance;
	public int totalPlayGameCount;
	public int totalOwnRoleCount;
	public int totalKickCount;
	public int totalUseItemCount;
	public int totalKillBossCount;
}
