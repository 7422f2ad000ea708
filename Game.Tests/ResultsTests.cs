using UnityEngine;
using Xunit;

// Results, revive, missions, experience, local ranks, achievements and honor. Runs start from the main menu as
// a player starts them and end as the run ends them (PlayerControl.SetDead, then its die animation calls ShowPreDieUI);
// the server's switches reach the game through AldeniaSDK's callback, as the phone gives them.
public class ResultsTests : GameTest
{
	static AldeniaSDK Sdk => PlatformSDKManager.instance.aldeniaSdk;

	static bool Shown(GameObject go) => go.activeInHierarchy;

	// Boots past the guide and starts a run from the main menu (without the intro cut-scene: the scene's AssetManager setting).
	static void StartRun(float seconds = 3f)
	{
		GameTest.StartRun(roads: new[] { 0, 7, 0, 7 }); // walls on the left lane, moles on the right: the middle lane is clear
		EngineHost.RunSeconds(seconds);
	}

	static void BootPastTheGuide()
	{
		PlayerPrefs.SetInt("isGuide", 1);
		Boot();
		AssetManager.self.isShowStartScene = false;
	}

	// From the main menu: play, and run for a while.
	static void PlayOn(float seconds)
	{
		Run("click MainUI OnMainPlay");
		Run("click MainUI OnPlay");
		EngineHost.RunSeconds(seconds);
	}

	// The runner dies as an obstacle kills it; after the die animation the run shows what comes after death.
	static void Die()
	{
		PlayerControl.self.SetDead(DeadMode.Dead);
		EngineHost.RunSeconds(2.5f);
	}

	// From the revive screen to the results screen, and the board's count-up.
	static void CloseReviveScreen()
	{
		Run("click RescurrectionUI OnClose");
		EngineHost.RunSeconds(2f);
	}

	static BearUIInf Game => BearUIManager.getInstance().mInf;

	static string Package(string param) => "{\"status\":1,\"param\":{" + param + "},\"charge\":[0,0]}";

	[Fact]
	public void TheResultsScreenGrantsTheRunsCoinsWithTheLifeBonusAndRanksAndCountsTheRun()
	{
		PlayerPrefs.SetInt("curLife0", 3); // three lives: +10% coins
		StartRun();
		Die();
		int before = PlayerData.Coin;
		int coins = Game.GetPlayCoin(), distance = Mathf.FloorToInt(Game.GetGameDistance()), score = Mathf.FloorToInt(Game.GetGameScore());
		Assert.True(coins > 0);
		CloseReviveScreen();
		Assert.True(Shown(UIManager.self.ScoreCountUI));
		string board = Commands.Screen("ScoreCountUI/ScoreBoard");
		int bonus = Mathf.FloorToInt(coins * 1.1f);
		Assert.Contains("ScoreBoard/coin: \"" + bonus + "\"", board);
		Assert.Contains("ScoreBoard/distance: \"" + distance + "M\"", board);
		Assert.Contains("ScoreBoard/score: \"" + score + "\"", board);
		Assert.Contains("ScoreBoard/coinAddLabel: \"加成+" + (bonus - coins) + "\"", board);
		// The box's coins come on top (its first reward).
		int boxCoins = int.Parse(ScoreCountPanel.self.rewardLabels[0].text.Substring(1));
		Assert.Equal(before + bonus + boxCoins, PlayerData.Coin);
		Assert.Equal("0_" + PetManager.self.PetId + "_" + score + "_" + System.DateTime.Now.Day, PlayerPrefs.GetString("rank1"));
		Assert.Equal(distance, PlayerPrefs.GetInt("roleExp0"));
		Assert.Equal(distance, AchievementManager.self.achieveData.totalDistance);
		Assert.Equal(coins, PlayerPrefs.GetInt("achieve_totalCollectCoin"));
	}

	[Fact]
	public void ARunPast300MetresEndingOnTheRoadGoesThroughTheCardFlipToTheResults()
	{
		// Six pieces clear on the middle lane (over 300 m), then a bar across it that the runner does not slide under.
		GameTest.StartRun(roads: new[] { 0, 7, 0, 7, 0, 7, 14 });
		RunIntoTheRoad();
		int distance = Mathf.FloorToInt(Game.GetGameDistance()), coins = Game.GetPlayCoin();
		Assert.InRange(distance, 301, 400);
		Assert.True(coins > 0);
		Run("click RescurrectionUI OnClose");
		Assert.True(Shown(UIManager.self.CardUIPanel));
		Assert.False(Shown(UIManager.self.ScoreCountUI));
		Run("click CardUIPanel/card1 OnClickCard");
		EngineHost.RunSeconds(2);
		Run("click CardUIPanel OnClose");
		EngineHost.RunSeconds(2);
		Assert.True(Shown(UIManager.self.ScoreCountUI));
		string board = Commands.Screen("ScoreCountUI/ScoreBoard");
		Assert.Contains("ScoreBoard/distance: \"" + distance + "M\"", board);
		Assert.Contains("ScoreBoard/coin: \"" + coins + "\"", board);
	}

	[Fact]
	public void AVipsResultsBoardAddsTheVipShareOfScoreAndCoins()
	{
		BootPastTheGuide();
		Run("click MainUI OnVip");
		Billing.AnswerPaid = true; // VIP bought: +20% coins and score a run
		Run("click VIPShowPanel OnGetRewardButton");
		Billing.AnswerPaid = false;
		Run("click VIPShowPanel OnClose");
		PlayOn(3f);
		Die();
		int coins = Game.GetPlayCoin(), score = Mathf.FloorToInt(Game.GetGameScore());
		CloseReviveScreen();
		string board = Commands.Screen("ScoreCountUI/ScoreBoard");
		int vipCoins = Mathf.FloorToInt(coins * 0.2f), vipScore = Mathf.FloorToInt(Game.GetGameScore() * 0.2f);
		Assert.Contains("ScoreBoard/coin: \"" + (coins + vipCoins) + "\"", board);
		Assert.Contains("ScoreBoard/coinAddLabel: \"加成+" + vipCoins + "\"", board);
		Assert.Contains("ScoreBoard/score: \"" + (score + vipScore) + "\"", board);
		Assert.Contains("ScoreBoard/scoreAddLabel: \"加成+" + vipScore + "\"", board);
	}

	[Fact]
	public void TheFirstReviveIsFreeThenEachCostsTenDiamonds()
	{
		PlayerPrefs.SetInt("curLife0", 2);
		StartRun();
		Die();
		Assert.True(Shown(UIManager.self.RescurrectionUI));
		Assert.True(Shown(ResurrectionUI.self.continueLabel)); // "continue" in place of the price
		Run("click RescurrectionUI OnSave");
		Assert.Equal(GameState.Running, Master.gameState);
		Assert.False(Shown(UIManager.self.RescurrectionUI));
		Assert.Equal(0, PlayerPrefs.GetInt("isFirstTimeFreeResurrection"));
		Assert.Equal(20, PlayerData.Diamond);

		RunDodging(4f); // past the revive's invincibility
		Die();
		Assert.False(Shown(ResurrectionUI.self.continueLabel));
		Assert.Contains("resurrectPrice: \"10\"", Commands.Screen("RescurrectionUI"));
		Run("click RescurrectionUI OnSave");
		Assert.Equal(GameState.Running, Master.gameState);
		Assert.Equal(10, PlayerData.Diamond);
		Assert.Equal(2, PlayerData.self.susuivalCount);
	}

	[Fact]
	public void AReviveWithTooFewDiamondsGoesThroughTheChargeAndOnlyAPaidOneRevives()
	{
		PlayerPrefs.SetInt("isFirstTimeFreeResurrection", 0); // the free revive was used in an earlier start
		PlayerPrefs.SetString("diamondReg", MD5Code.Encode("5"));
		StartRun();
		Die();
		Run("click RescurrectionUI OnSave");
		Assert.Contains("复活", Commands.Screen("lackCoinDiamond")); // the offer of the revive charge
		Run("click lackCoinDiamond OnSure");
		EngineHost.RunSeconds(0.5f);
		Assert.Equal(GameState.Die, Master.gameState); // the billing answers unpaid
		Assert.True(Shown(UIManager.self.RescurrectionUI));
		Assert.Equal(5, PlayerData.Diamond);

		Billing.AnswerPaid = true;
		Run("click RescurrectionUI OnSave");
		Run("click lackCoinDiamond OnSure");
		EngineHost.RunSeconds(0.5f);
		Assert.Equal(GameState.Running, Master.gameState);
		Assert.False(Shown(UIManager.self.RescurrectionUI));
	}

	// The server's switches of the tap-to-revive screen: on, 5 taps, the angel gift offered at the 3rd tap, twice a start.
	const string TapToRevive = "\"isOpenClickResurrection\":1,\"ClickLimitCounts\":5,\"DeadGiftBox\":\"100_3_2\"";

	[Fact]
	public void TappingFastEnoughRevivesAndTooSlowGoesToTheReviveScreen()
	{
		PlayerPrefs.SetInt("curLife0", 2);
		StartRun();
		Sdk.onGotPackageListData(Package(TapToRevive));
		Die();
		Assert.True(Shown(UIManager.self.NewResurrectionUI));
		Assert.False(Shown(UIManager.self.GameRunUI));
		for (int i = 0; i < 5; i++) Run("click NewResurrectionUI fillBtn");
		EngineHost.RunFrames(2);
		Assert.False(Shown(UIManager.self.NewResurrectionUI));
		Assert.Equal(GameState.Running, Master.gameState);

		EngineHost.RunSeconds(4f);
		Die();
		Assert.True(Shown(UIManager.self.NewResurrectionUI));
		Run("click NewResurrectionUI fillBtn");
		EngineHost.RunSeconds(5.5f);
		Assert.False(Shown(UIManager.self.NewResurrectionUI));
		Assert.True(Shown(UIManager.self.RescurrectionUI));
		Assert.Equal(GameState.Die, Master.gameState);
	}

	[Fact]
	public void TheRevivePackageOfferSellsTheDiamondPackOrRevivesForDiamonds()
	{
		StartRun();
		Die();
		UIManager.self.ShowPanel(UIManager.self.ResurrectionPackageUI, true); // no code opens it: as the scene would show it
		Run("click ResurrectionPackageUI onBuyClick");
		Assert.False(Shown(UIManager.self.ResurrectionPackageUI));
		Assert.Equal(20, PlayerData.Diamond); // the billing answers unpaid

		Billing.AnswerPaid = true;
		UIManager.self.ShowPanel(UIManager.self.ResurrectionPackageUI, true);
		Run("click ResurrectionPackageUI onBuyClick");
		Assert.Equal(90, PlayerData.Diamond); // charge 17: 70 diamonds
		Assert.Equal(GameState.Die, Master.gameState);

		UIManager.self.ShowPanel(UIManager.self.ResurrectionPackageUI, true);
		Run("click ResurrectionPackageUI OnCancel"); // no pack: the revive for 10 diamonds
		Assert.False(Shown(UIManager.self.ResurrectionPackageUI));
		Assert.Equal(80, PlayerData.Diamond);
		Assert.Equal(GameState.Running, Master.gameState);
	}

	// The first run of the day only submits its score; from the second run on, a new best score of the day offers the share.
	[Fact]
	public void ANewHighScoreFromTheSecondRunOnOffersTheWeChatShare()
	{
		StartRun();
		Sdk.onGotPackageListData(Package("\"isshare\":1"));
		Die();
		CloseReviveScreen();
		Assert.False(Shown(UIManager.self.weiXinSHare));
		Assert.Equal(1, PlayerPrefs.GetInt("notFirstSubmitScore"));

		Run("click ScoreCountUI OnClose");
		PlayOn(4f);
		Die();
		CloseReviveScreen();
		Assert.True(Shown(UIManager.self.weiXinSHare));
		int score = Mathf.FloorToInt(Game.GetGameScore());
		Assert.Contains("myScore: \"" + score + "\"", Commands.Screen("weiXinSHare"));
		Run("click weiXinSHare OnShare");
		Assert.False(Shown(UIManager.self.weiXinSHare));
		Assert.Equal(1, PlayerPrefs.GetInt("todayHaveShareWeixin"));

		// Shared today: the next best score is not offered.
		Run("click ScoreCountUI OnClose");
		PlayOn(5f);
		Die();
		CloseReviveScreen();
		Assert.False(Shown(UIManager.self.weiXinSHare));
	}

	[Fact]
	public void ClosingTheSharePromptCountsItAndTheSecondClosedPromptEndsTheOffers()
	{
		StartRun();
		Sdk.onGotPackageListData(Package("\"isshare\":1"));
		PlayerPrefs.SetInt("notFirstSubmitScore", 1); // earlier today: a score submitted and one prompt closed
		PlayerPrefs.SetInt("showWeiXinShare", 1);
		Die();
		CloseReviveScreen();
		Run("click weiXinSHare OnClose");
		Assert.False(Shown(UIManager.self.weiXinSHare));
		Assert.Equal(2, PlayerPrefs.GetInt("showWeiXinShare"));
		Assert.Equal(0, PlayerPrefs.GetInt("todayHaveShareWeixin"));

		Run("click ScoreCountUI OnClose");
		PlayOn(4f);
		Die();
		CloseReviveScreen();
		Assert.False(Shown(UIManager.self.weiXinSHare));
	}

	[Fact]
	public void TheBoxOpensItsRewardsAndTheTenthGameDropsAPetEgg()
	{
		PlayerPrefs.SetInt("petEgg_gameCount", 9); // nine games played in earlier starts: egg 3 comes with the tenth
		StartRun();
		Die();
		CloseReviveScreen();
		var panel = ScoreCountPanel.self;
		Assert.False(Shown(panel.goldBox)); // dropped in, opened, hidden: the rewards are out
		Assert.StartsWith("x", panel.rewardLabels[0].text);
		Assert.NotEqual(new Vector3(2000f, 0f, 0f), panel.rewards[0].transform.localPosition);
		Assert.True(Shown(UIManager.self.DropPetEggPanel1));
		Assert.Equal("恭喜你获得[ff0000]福运青龙[-]宠物蛋!", panel.petTipLabel.text);
		Assert.Equal(1, PetEggManager.GetInstance().GetPetEgg("3").isCollected);

		Run("click DropPetEggPanel1 OnOpenEggClick"); // to the pet screen, on the egg's page
		Assert.True(Shown(UIManager.self.NewPetUI));
		Assert.False(Shown(UIManager.self.ScoreCountUI));
		Assert.False(Shown(UIManager.self.DropPetEggPanel1));
	}

	[Fact]
	public void ClosingTheResultsWaitsForTheCountUpThenRestartsFromTheRoleScreen()
	{
		StartRun();
		Die();
		float distance = PlayerControl.self.Distance;
		Run("click RescurrectionUI OnClose");
		Run("click ScoreCountUI OnClose"); // still counting up
		Assert.True(Shown(UIManager.self.ScoreCountUI));
		EngineHost.RunSeconds(2f);
		Run("click ScoreCountUI OnClose");
		Assert.False(Shown(UIManager.self.ScoreCountUI));
		Assert.True(Shown(UIManager.self.RoleUI));
		Assert.Equal(1, PlayerPrefs.GetInt("IsFromScoreUI"));
		Run("click MainUI OnPlay"); // a new run from the start
		EngineHost.RunSeconds(1f);
		Assert.Equal(GameState.Running, Master.gameState);
		Assert.True(PlayerControl.self.Distance < distance);
	}

	[Fact]
	public void MissionsAreCheckedAtTheEndOfARunAndAllThreeDoneGiveTheAwardAndTheNextMissions()
	{
		StartRun();
		PropManager.self.AddPropNum(PropType.Safe_Helmet, 1); // a helmet in stock, used in the run
		Run("click GameRunUI UseSafeHelmet");
		Die();
		CloseReviveScreen();
		string board = Commands.Screen("ScoreCountUI/missionInfo");
		Assert.Contains("Mission3/detail2: \"使用1次安全帽(1/1)\"", board);
		Assert.False(Shown(UIManager.self.ScoreCountUI.transform.Find("missionInfo/Mission3/acc").gameObject));
		Assert.Contains("detail: \"任务:使用1次安全帽 完成\"", Commands.Screen("MissionCompleteTipUI"));
		Assert.Equal("3", PlayerPrefs.GetString("completeIdsStr"));

		int coins = PlayerData.Coin;
		Run("click ScoreCountUI/missionInfo/Mission1/jump");
		Run("click ScoreCountUI/missionInfo/Mission2/jump");
		EngineHost.RunSeconds(3f);
		Assert.Equal(coins + 500, PlayerData.Coin); // the award of the first missions: 500 coins
		Assert.Equal(2, PlayerPrefs.GetInt("curMissionId"));
		Assert.Contains("Mission1/detail2: \"单局得分达到5000\"", Commands.Screen("ScoreCountUI/missionInfo"));
	}

	[Fact]
	public void PastTheLastMissionListTheBoardStaysOnIt()
	{
		PlayerPrefs.SetInt("curMissionId", 6); // the fifth and last list done on an earlier start
		StartRun();
		Die();
		CloseReviveScreen();
		Assert.Contains("单局奔跑3000米", Commands.Screen("ScoreCountUI/missionInfo"));
	}

	[Fact]
	public void TheRunsDistanceIsTheRolesExperienceAndFillsItsLevels()
	{
		PlayerPrefs.SetInt("roleExp0", 290); // level 0 needs 300
		StartRun();
		Die();
		int distance = Mathf.FloorToInt(Game.GetGameDistance());
		CloseReviveScreen();
		Assert.Contains("ScoreBoard/level: \"1\"", Commands.Screen("ScoreCountUI/ScoreBoard"));
		Assert.Equal(1, PlayerPrefs.GetInt("roleLevel0"));
		Assert.Equal(290 + distance - 300, PlayerPrefs.GetInt("roleExp0"));
	}

	[Fact]
	public void ALevelGainedStaysForTheNextRunsOfTheStart()
	{
		PlayerPrefs.SetInt("roleExp0", 290);
		StartRun();
		Die();
		int first = Mathf.FloorToInt(Game.GetGameDistance());
		CloseReviveScreen();
		Run("click ScoreCountUI OnClose");
		PlayOn(3f);
		Assert.Equal(1, ExpManager.self.curLevel); // the level's score bonus counts in this run
		Die();
		int second = Mathf.FloorToInt(Game.GetGameDistance());
		CloseReviveScreen();
		Assert.Equal(1, PlayerPrefs.GetInt("roleLevel0"));
		Assert.Equal(290 + first + second - 300, PlayerPrefs.GetInt("roleExp0"));
		Assert.Contains("ScoreBoard/level: \"1\"", Commands.Screen("ScoreCountUI/ScoreBoard"));
	}

	static int Today => System.DateTime.Now.Day;

	[Fact]
	public void TheDaysRanksKeepTheBestScoresInOrderAndTheReviveScreenTheBestDistance()
	{
		PlayerPrefs.SetString("rank1", "2_1_100000_" + Today); // earlier runs of today
		PlayerPrefs.SetString("rank2", "0_1_50_" + Today);
		StartRun();
		Die();
		int distance = Mathf.FloorToInt(Game.GetGameDistance()), score = Mathf.FloorToInt(Game.GetGameScore());
		Assert.Equal(distance, int.Parse(MD5Code.Decode(PlayerPrefs.GetString("highDistance"))));
		CloseReviveScreen();
		Assert.Equal("2_1_100000_" + Today, PlayerPrefs.GetString("rank1"));
		Assert.Equal("0_" + PetManager.self.PetId + "_" + score + "_" + Today, PlayerPrefs.GetString("rank2"));
		Assert.Equal("0_1_50_" + Today, PlayerPrefs.GetString("rank3"));
		Assert.Equal(score, RankManager.self.getRankScore(1));
		Assert.False(RankManager.self.isHighScore(score + 1));
	}

	[Fact]
	public void ANewDayClearsYesterdaysRanksAndBestDistance()
	{
		int yesterday = System.DateTime.Now.AddDays(-1).Day;
		PlayerPrefs.SetString("rank1", "2_1_100000_" + yesterday);
		PlayerPrefs.SetString("highDistance", MD5Code.Encode("5000"));
		StartRun();
		Assert.Equal("1_1_0_" + Today, PlayerPrefs.GetString("rank1"));
		Assert.Equal(0, RankManager.self.highDistance);
		Assert.True(RankManager.self.isHighScore(1));
	}

	[Fact]
	public void TheAchievementListShowsEachAchievementsProgressAndTheMilestonesToClaim()
	{
		PlayerPrefs.SetInt("achieve_totalPlayGameCount", 10); // earlier starts: ten games, "10 games" reached
		PlayerPrefs.SetInt("achieve_complete12", 1);
		PlayerPrefs.SetInt("achieve_achievementPoint", 60);
		Boot();
		Run("click MainUI onGameCenterClick");
		Run("click gameCenterUI/Button_4");
		Assert.True(Shown(UIManager.self.achievementUI.gameObject));
		string list = Commands.Screen("achievementUI");
		Assert.Contains("nameLabel: \"累计游戏10局\"", list);
		Assert.Contains("progressLabel: \"已达成\"", list);
		Assert.Contains("progressLabel: \"10/50\"", list); // 50 games
		Assert.Contains("progressLabel: \"未达成\"", list); // a one-run goal
		Assert.Equal(24, UIManager.self.achievementUI.itemParent.transform.childCount);
		Assert.Contains("numTipLabel: \"1\"", list); // 60 points: the 50-point milestone to claim
		Run("click achievementUI OnClose");
		Assert.False(Shown(UIManager.self.achievementUI.gameObject));
	}

	[Fact]
	public void AReachedMilestoneIsClaimedOnceAndGrantsItsReward()
	{
		PlayerPrefs.SetInt("achieve_achievementPoint", 120);
		Boot();
		Run("click MainUI onGameCenterClick");
		Run("click gameCenterUI/Button_4");
		Run("click achievementUI onGoClick");
		var rewardUI = UIManager.self.achieveRewardUI;
		Assert.True(Shown(rewardUI.gameObject));
		Assert.Equal("120", rewardUI.achievePointLabel.text);
		var first = rewardUI.rewardParent.Find("item_1");
		Assert.True(Shown(first.Find("shineSp").gameObject));
		Assert.True(Shown(rewardUI.rewardParent.Find("item_2/shineSp").gameObject));
		Assert.False(Shown(rewardUI.rewardParent.Find("item_3/shineSp").gameObject));

		int coins = PlayerData.Coin;
		Run("click achieveRewardUI/rewardParent/item_1"); // 50 points: 2000 coins
		Assert.Equal(coins + 2000, PlayerData.Coin);
		Assert.True(Shown(first.Find("gotRewardSp").gameObject));
		Assert.False(Shown(first.Find("shineSp").gameObject));
		Run("click achieveRewardUI/rewardParent/item_1");
		Run("click achieveRewardUI/rewardParent/item_3"); // 200 points: not reached
		Assert.Equal(coins + 2000, PlayerData.Coin);
		Assert.True(AchievementManager.self.isGotReward(0));
		Assert.False(AchievementManager.self.isGotReward(2));

		Run("click achieveRewardUI OnClose");
		Assert.Contains("numTipLabel: \"1\"", Commands.Screen("achievementUI")); // the 100-point one is left
	}

	[Fact]
	public void AnAchievementReachedInARunShowsItsToastWhichHidesByItself()
	{
		PlayerPrefs.SetInt("achieve_totalPlayGameCount", 9);
		StartRun(0.5f); // the tenth game
		var toast = UIManager.self.achieveCompleteTip;
		Assert.True(Shown(toast));
		Assert.Contains("explainLabel: \"累计游戏10局\"", Commands.Screen("achieveCompleteTip"));
		Assert.Equal(10, AchievementManager.self.achieveData.achievementPoint);
		EngineHost.RunSeconds(3.5f);
		Assert.False(Shown(toast));
		Assert.Empty(AchievementManager.self.completeAchieveList);
	}

	[Fact]
	public void AchievementsReachedTogetherShowTheirToastsOneAfterAnother()
	{
		PlayerPrefs.SetInt("achieve_totalDistance", 9999);
		PlayerPrefs.SetInt("achieve_totalCollectCoin", 9999);
		StartRun();
		Die();
		CloseReviveScreen();
		var toast = UIManager.self.achieveCompleteTip;
		Assert.Contains("explainLabel: \"累计收集10000金币\"", Commands.Screen("achieveCompleteTip"));
		EngineHost.RunSeconds(3f);
		Assert.True(Shown(toast));
		Assert.Contains("explainLabel: \"累计奔跑10000米\"", Commands.Screen("achieveCompleteTip"));
		EngineHost.RunSeconds(3.5f);
		Assert.False(Shown(toast));
		Assert.Equal(40, AchievementManager.self.achieveData.achievementPoint);
	}

	[Fact]
	public void TheHonorMedalIsWonForCoinsAndHonorAndAddsToTheCombatValue()
	{
		PlayerPrefs.SetString("coinReg", MD5Code.Encode("6000"));
		PlayerPrefs.SetString("PlayerCumulationPoint", MD5Code.Encode("100")); // honor won in PK
		Boot();
		Run("click MainUI OnShop");
		Run("click RoleUI OnClickHonorButton");
		Assert.True(Shown(UIManager.self.HonorUPanelUI));
		string screen = Commands.Screen("HonorUPanelUI");
		Assert.Contains("advancedLabel: \"获得勋章\"", screen);
		Assert.Contains("costCoinLabel: \"5000金币\"", screen);
		Assert.Contains("costCumulationPointLable: \"100荣誉\"", screen);
		int before = AdvancedManager.instance.GetPlayerCombatValue();

		Run("click HonorUPanelUI OnClickAdvanceButton");
		Assert.Equal(1000, PlayerData.Coin);
		Assert.Equal(1, AdvancedManager.instance.GetPlayerRankLevel());
		EngineHost.RunSeconds(1f); // the flash, then the reveal of the medal won
		Assert.Contains("showUIRanktitle: \"恭喜您获得青铜勋章\"", Commands.Screen("HonorUPanelUI"));
		Assert.Contains("progressLevel: \"1级\"", Commands.Screen("HonorUPanelUI"));
		var bronze = AdvancedManager.instance.mCombatDataList[17];
		Assert.Equal(before + bronze.addLevelValue, AdvancedManager.instance.GetPlayerCombatValue());

		EngineHost.RunSeconds(3f);
		Run("click HonorUPanelUI CloseAdvanceShow");
		Run("click HonorUPanelUI OnClickUpgradeButton"); // level 1: 2500 coins
		Assert.True(Shown(UIManager.self.HonorUPanelUI.GetComponent<HonorUI>().lackCoinUI));
		Assert.Equal(1000, PlayerData.Coin);
	}

	[Fact]
	public void AMedalLevelTakesItsNumberOfPaidStepsAndTooFewHonorPointsLeadToThePK()
	{
		PlayerPrefs.SetString("coinReg", MD5Code.Encode("10500"));
		PlayerPrefs.SetString("PlayerRankLevel", MD5Code.Encode("1")); // bronze level 1: 3 steps of 2500 coins and 150 honor
		PlayerPrefs.SetString("PlayerCumulationPoint", MD5Code.Encode("150"));
		PlayerPrefs.SetInt("isGuide", 1);
		Boot();
		Run("click MainUI OnShop");
		Run("click RoleUI OnClickHonorButton");
		Run("click HonorUPanelUI OnClickUpgradeButton");
		EngineHost.RunSeconds(1f);
		Run("click HonorUPanelUI OnClickUpgradeButton");
		EngineHost.RunSeconds(1f);
		Assert.Equal(1, AdvancedManager.instance.GetPlayerRankLevel());
		Assert.Equal(2, AdvancedManager.instance.GetExpCount());
		Run("click HonorUPanelUI OnClickUpgradeButton");
		EngineHost.RunSeconds(1f);
		Assert.Equal(2, AdvancedManager.instance.GetPlayerRankLevel());
		Assert.Equal(0, AdvancedManager.instance.GetExpCount());
		Assert.Equal(3000, PlayerData.Coin);
		Assert.Contains("progressLevel: \"2级\"", Commands.Screen("HonorUPanelUI"));

		// Level 2 needs 3000 coins and 200 honor: the prompt sends the player from the role screen to the PK.
		var honor = UIManager.self.HonorUPanelUI.GetComponent<HonorUI>();
		Run("click HonorUPanelUI OnClickUpgradeButton");
		Assert.True(Shown(honor.lackCumulationUI));
		Assert.Equal(3000, PlayerData.Coin);
		Run("click HonorUPanelUI OnClickLackjifenSure");
		Assert.False(Shown(UIManager.self.HonorUPanelUI));
		Assert.True(Shown(UIManager.self.joinChallengeUI)); // not signed up for the PK yet: its join screen
	}
}
