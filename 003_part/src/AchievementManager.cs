using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's achievements: the list and the point milestones come from the config
/// AchievementConfig; the counters, the reached achievements and the claimed milestones are kept
/// in PlayerPrefs. Gameplay reports runs, kicks, items, bosses and new roles here; each
/// achievement reached adds its points and is queued for the toast (UIManager's
/// achieveCompleteTip), which shows the head of completeAchieveList until it hides.
/// </summary>
public class AchievementManager : MonoBehaviour
{
	public static AchievementManager self;

	public AchievementItem[] achievementList;
	public AchievementData achieveData = new AchievementData();
	// Points needed for each milestone, ascending, and what each one grants.
	public int[] rewardNeed;
	public string[] rewardStr;
	// Reached achievements not yet shown by the toast, oldest first.
	public List<AchievementItem> completeAchieveList = new List<AchievementItem>();

	// This run's counts, for the achievements that are reached within one run (isTotal false).
	private AchievementData gameData = new AchievementData();

	private const string CFG_NAME = "AchievementConfig";
	private const string KEY = "achieve_";

	void Awake()
	{
		self = this;
		AchievementConfig config = new AchievementConfig();
		FileUtil.loadConfig(CFG_NAME, ref config);
		achievementList = config.achievementList ?? new AchievementItem[0];
		rewardNeed = config.rewardNeed ?? new int[0];
		rewardStr = config.rewardStr ?? new string[0];
		ReadData();
	}

	void ReadData()
	{
		for (int i = 0; i < achievementList.Length; i++)
		{
			achievementList[i].isComplete = PlayerPrefs.GetInt(KEY + "complete" + i, 0) == 1;
		}
		achieveData.achievementPoint = PlayerPrefs.GetInt(KEY + "achievementPoint", 0);
		achieveData.totalScore = PlayerPrefs.GetInt(KEY + "totalScore", 0);
		achieveData.totalCollectCoin = PlayerPrefs.GetInt(KEY + "totalCollectCoin", 0);
		achieveData.totalDistance = PlayerPrefs.GetInt(KEY + "totalDistance", 0);
		achieveData.totalPlayGameCount = PlayerPrefs.GetInt(KEY + "totalPlayGameCount", 0);
		// Role 0 is owned from the start.
		achieveData.totalOwnRoleCount = PlayerPrefs.GetInt(KEY + "totalOwnRoleCount", 1);
		achieveData.totalKickCount = PlayerPrefs.GetInt(KEY + "totalKickCount", 0);
		achieveData.totalUseItemCount = PlayerPrefs.GetInt(KEY + "totalUseItemCount", 0);
		achieveData.totalKillBossCount = PlayerPrefs.GetInt(KEY + "totalKillBossCount", 0);
	}

	void SaveData()
	{
		PlayerPrefs.SetInt(KEY + "achievementPoint", achieveData.achievementPoint);
		PlayerPrefs.SetInt(KEY + "totalScore", achieveData.totalScore);
		PlayerPrefs.SetInt(KEY + "totalCollectCoin", achieveData.totalCollectCoin);
		PlayerPrefs.SetInt(KEY + "totalDistance", achieveData.totalDistance);
		PlayerPrefs.SetInt(KEY + "totalPlayGameCount", achieveData.totalPlayGameCount);
		PlayerPrefs.SetInt(KEY + "totalOwnRoleCount", achieveData.totalOwnRoleCount);
		PlayerPrefs.SetInt(KEY + "totalKickCount", achieveData.totalKickCount);
		PlayerPrefs.SetInt(KEY + "totalUseItemCount", achieveData.totalUseItemCount);
		PlayerPrefs.SetInt(KEY + "totalKillBossCount", achieveData.totalKillBossCount);
	}

	/// <summary>
	/// A run starts: one more game, and this run's counts start from zero.
	/// </summary>
	public void playGame()
	{
		gameData = new AchievementData();
		achieveData.totalPlayGameCount++;
		checkAchieve(AchievementType.START_GAME_COUNT);
		SaveData();
	}

	/// <summary>
	/// A run ends (the results screen): its score, coins and distance are added to the totals.
	/// </summary>
	public void onGameOver()
	{
		BearUIInf inf = BearUIManager.getInstance().mInf;
		gameData.totalScore = Mathf.FloorToInt(inf.GetGameScore());
		gameData.totalCollectCoin = inf.GetPlayCoin();
		gameData.totalDistance = Mathf.FloorToInt(inf.GetGameDistance());
		achieveData.totalScore += gameData.totalScore;
		achieveData.totalCollectCoin += gameData.totalCollectCoin;
		achieveData.totalDistance += gameData.totalDistance;
		checkAchieve(AchievementType.RUN_SCORE);
		checkAchieve(AchievementType.COLLECT_COIN);
		checkAchieve(AchievementType.RUN_DISTANCE);
		SaveData();
		PlayerPrefs.Save();
	}

	/// <summary>
	/// A role was bought or granted: the roles owned are counted again.
	/// </summary>
	public void getNewRole()
	{
		achieveData.totalOwnRoleCount = RoleManager.self.GetRoleUnloack();
		checkAchieve(AchievementType.OWN_ROLE_COUNT);
		SaveData();
	}

	public void kickAnimal()
	{
		gameData.totalKickCount++;
		achieveData.totalKickCount++;
		checkAchieve(AchievementType.KICK_ANIMAL_COUNT);
		SaveData();
	}

	public void useItem()
	{
		gameData.totalUseItemCount++;
		achieveData.totalUseItemCount++;
		checkAchieve(AchievementType.USE_ITEM_COUNT);
		SaveData();
	}

	public void defeatBoss()
	{
		gameData.totalKillBossCount++;
		achieveData.totalKillBossCount++;
		checkAchieve(AchievementType.DEFEAT_BOSS_COUNT);
		SaveData();
	}

	/// <summary>
	/// The count an achievement is measured against: the total, or this run's count. Games
	/// played and roles owned are always totals.
	/// </summary>
	int getCurValue(AchievementItem item)
	{
		AchievementData data = item.isTotal ? achieveData : gameData;
		switch (item.type)
		{
		case AchievementType.RUN_SCORE:
			return data.totalScore;
		case AchievementType.COLLECT_COIN:
			return data.totalCollectCoin;
		case AchievementType.RUN_DISTANCE:
			return data.totalDistance;
		case AchievementType.START_GAME_COUNT:
			return achieveData.totalPlayGameCount;
		case AchievementType.OWN_ROLE_COUNT:
			return achieveData.totalOwnRoleCount;
		case AchievementType.KICK_ANIMAL_COUNT:
			return data.totalKickCount;
		case AchievementType.USE_ITEM_COUNT:
			return data.totalUseItemCount;
		case AchievementType.DEFEAT_BOSS_COUNT:
			return data.totalKillBossCount;
		}
		return 0;
	}

	void checkAchieve(AchievementType type)
	{
		for (int i = 0; i < achievementList.Length; i++)
		{
			AchievementItem item = achievementList[i];
			if (item.type == type && !item.isComplete && getCurValue(item) >= item.quantity)
			{
				completeAchieve(i);
			}
		}
	}

	/// <summary>
	/// Marks the achievement reached, adds its points and queues it for the toast; the toast
	/// shows at once when no other one is showing.
	/// </summary>
	void completeAchieve(int index)
	{
		AchievementItem item = achievementList[index];
		item.isComplete = true;
		PlayerPrefs.SetInt(KEY + "complete" + index, 1);
		achieveData.achievementPoint += item.achievePoint;
		Debug.Log("achievement complete: " + item.name + " +" + item.achievePoint);
		completeAchieveList.Add(item);
		if (completeAchieveList.Count == 1 && UIManager.self != null)
		{
			UIManager.self.showAchieveCompleteTip();
		}
	}

	/// <summary>
	/// The toast of the head of the list has hidden: drop it and show the next one, if any.
	/// </summary>
	public void delectOneCompleteAchieve()
	{
		if (completeAchieveList.Count > 0)
		{
			completeAchieveList.RemoveAt(0);
		}
		if (completeAchieveList.Count > 0 && UIManager.self != null)
		{
			UIManager.self.showAchieveCompleteTip();
		}
	}

	public bool isGotReward(int index)
	{
		return PlayerPrefs.GetInt(KEY + "reward" + index, 0) == 1;
	}

	/// <summary>
	/// Marks the milestone claimed; the caller grants rewardStr[index].
	/// </summary>
	public void getReward(int index)
	{
		PlayerPrefs.SetInt(KEY + "reward" + index, 1);
		PlayerPrefs.Save();
	}
}
