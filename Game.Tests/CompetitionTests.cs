using System.IO;
using UnityEngine;
using Xunit;

// Competition, CP contest, challenge and PK, ranks, 360 rank mode, death relay.
// The server is not here: its replies are given to AldeniaSDK's callbacks as the phone would.
public class CompetitionTests : GameTest
{
	static AldeniaSDK Sdk => PlatformSDKManager.instance.aldeniaSdk;


	const string CompetitionReply = "{\"status\":1,\"data\":{\"time\":90061,\"id\":\"7\",\"images\":\"\",\"title\":\"Spring Cup\","
		+ "\"myrank\":{\"score\":\"1200\",\"rank\":5},\"rank\":[{\"uid\":\"11\",\"nickname\":\"Ann\",\"score\":\"3000\",\"rank\":1},"
		+ "{\"uid\":\"12\",\"nickname\":\"Bob\",\"score\":\"2000\",\"rank\":4}]}}";

	[Fact]
	public void CompetitionLobbyShowsTheRankingAndJoinsForItsCoinFee()
	{
		PlayerPrefs.SetInt("local_comptitionData", 1); // the server's switch from an earlier start: the join button shows
		PlayerPrefs.SetString("local_competitionCondistion", "2_500_26");
		Boot();
		Run("click MainUI onCompetitionClick");
		Assert.Contains("conditionDes: \"消耗金币： 500\"", Commands.Screen("competitionUI"));

		Sdk.onGotCompetitionData(CompetitionReply);
		EngineHost.RunSeconds(1);
		string screen = Commands.Screen("competitionUI");
		Assert.Contains("titleLabel: \"Spring Cup\"", screen);
		Assert.Contains("mRankLabel: \"5\"", screen);
		Assert.Contains("item_2/nameLabel: \"Bob\"", screen);
		Assert.Contains("item_1/rankSP: [gold]", screen);
		Assert.Contains("overTimeLabel: \"1天01时00分59秒\"", screen);
		Run("click competitionUI onRuleClick"); // the rules are a web page: offline, the network tip
		Assert.True(UIManager.self.internetTipUI.gameObject.activeSelf);
		Run("click internetTipUI OnClose");

		Run("click competitionUI onGoClick");
		Assert.Equal(500, PlayerData.Coin);
		Assert.True(Sdk.isjoinComptition);
		Assert.False(UIManager.self.competitionUI.activeSelf);
		Assert.True(UIManager.self.RoleUI.activeSelf);
	}

	[Fact]
	public void CompetitionConditionsNotMetOfferThePurchaseAndAPaidChargeLetsThePlayerIn()
	{
		PlayerPrefs.SetInt("local_comptitionData", 1);
		PlayerPrefs.SetString("local_competitionCondistion", "3_50_17");
		Boot();
		Run("click MainUI onCompetitionClick");
		Sdk.onGotCompetitionData(CompetitionReply);
		Run("click competitionUI onGoClick");
		Assert.True(UIManager.self.conditionShow.gameObject.activeSelf);
		Assert.Contains("消耗钻石 50", Commands.Screen("conditionShow"));
		Assert.Equal(20, PlayerData.Diamond);

		Billing.AnswerPaid = true;
		Run("click conditionShow OnSure");
		EngineHost.RunSeconds(1);
		Assert.False(UIManager.self.conditionShow.gameObject.activeSelf);
		Assert.Equal(90, PlayerData.Diamond); // charge 17: 70 diamonds
		Run("click competitionUI onGoClick");
		Assert.Equal(40, PlayerData.Diamond);
		Assert.True(Sdk.isjoinComptition);

		Sdk.onGotPackageListData("{\"status\":1,\"param\":{\"competitionCon\":\"4_3_0\"},\"charge\":[0,0]}"); // now: own role 3
		Run("click MainUI OnShopBack");
		Run("click MainUI onCompetitionClick");
		Run("click competitionUI onGoClick");
		Assert.Contains("需要拥有 美熊王", Commands.Screen("conditionShow"));
		Run("click conditionShow OnSure"); // role 3 is bought as 603 (50000 coins)
		Assert.Contains("美熊王", Commands.Screen("lackCoinDiamond"));
	}

	[Fact]
	public void CompetitionRunEndsOnTheResultScreenWhichUploadsTheScoreAndListsTheRanking()
	{
		PlayerPrefs.SetInt("isGuide", 1);
		Boot();
		AssetManager.self.isShowStartScene = false; // no intro cut-scene
		Run("click MainUI onCompetitionClick");
		Sdk.onGotCompetitionData(CompetitionReply);
		Run("click competitionUI onGoClick");
		Run("click MainUI OnPlay");
		RunIntoTheRoad();
		Assert.True(UIManager.self.RescurrectionUI.activeSelf);
		Run("click RescurrectionUI OnClose");
		Assert.True(UIManager.self.competitionCountUI.activeSelf);
		string screen = Commands.Screen("competitionCountUI");
		int score = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore() * (1f + ExpManager.self.curLevel / 100f));
		Assert.True(score > 0);
		Assert.Contains("scoreLabel: \"" + score + "\"", screen);

		Sdk.onGotRankDataAfterUpload(CompetitionReply);
		Assert.Contains("item_1/nameLabel: \"Ann\"", Commands.Screen("competitionCountUI"));
		Run("click competitionCountUI onUpgradeClick"); // lives below the most: the upgrade screen
		Assert.True(UIManager.self.UpgradeUI.activeSelf);
		Run("click UpgradeUI OnClose");
		Run("click competitionCountUI onRestartClick");
		Assert.False(UIManager.self.competitionCountUI.activeSelf);
		Assert.True(UIManager.self.RoleUI.activeSelf);
		Assert.True(Sdk.isjoinComptition);
	}

	internal const string SignReply = "{\"status\":1,\"data\":{\"machId\":\"88\",\"1\":120,\"2\":45,\"11\":7,\"12\":8,\"13\":9,\"14\":10,\"cpcount\":321}}";

	[Fact]
	public void CpContestShowsTheCountAndJoinsWhenOpen()
	{
		PlayerPrefs.SetInt("local_isOpenCp", 1);
		Boot();
		Run("click MainUI onFIFAClick");
		Assert.Contains("cpNumLabel: \"获取中\"", Commands.Screen("FIFAUI"));
		Sdk.onGotSignData(SignReply);
		Assert.Contains("cpNumLabel: \"321\"", Commands.Screen("FIFAUI"));
		Run("click FIFAUI onJoinClick");
		Assert.Equal(1, PlayerPrefs.GetInt("isJoinCp"));
		Run("click FIFAUI onStartClick");
		Assert.False(UIManager.self.FIFAUI.activeSelf);
		Assert.True(UIManager.self.RoleUI.activeSelf);
	}

	[Fact]
	public void CpContestAsksForASecondRoleWhenTheConditionNeedsIt()
	{
		PlayerPrefs.SetInt("local_isOpenCp", 1);
		PlayerPrefs.SetString("local_conditionStr", "1_2");
		Boot();
		Run("click MainUI onFIFAClick");
		Sdk.onGotSignData(SignReply);
		Run("click FIFAUI onJoinClick");
		Assert.Equal(0, PlayerPrefs.GetInt("isJoinCp"));
		Assert.True(UIManager.self.FIFARoleTipUI.gameObject.activeSelf);
		Assert.Contains("拥有2个角色才能参加！是否立即解锁熊二？", Commands.Screen("FIFARoleTipUI"));
	}

	// A player who took part before: nickname and portrait are kept, the guide is done.
	internal static void Registered()
	{
		PlayerPrefs.SetInt("isGuide", 1);
		PlayerPrefs.SetString("NickName", "Bear");
		PlayerPrefs.SetString("Portrait", "portrait2");
	}

	[Fact]
	public void ChallengeSignUpKeepsTheNicknameTheServerAcceptedAndOpensTheChallengeScreen()
	{
		PlayerPrefs.SetInt("isGuide", 1);
		Boot();
		Run("click MainUI OnChallengeClick");
		Assert.True(UIManager.self.joinChallengeUI.activeSelf);
		Run("type joinChallengeUI");
		Run("click joinChallengeUI OnJoinClick");
		Assert.Contains("请输入昵称！", Commands.Screen("SDKLinkUI"));

		Run("type joinChallengeUI Bear");
		Run("click joinChallengeUI OnPortraitClick");
		Assert.Contains("updateNickNameT(Bear, afterUpdateUserName)", Log(() => Run("click joinChallengeUI OnJoinClick")));
		Sdk.afterUpdateUserName("{\"status\":0}");
		Assert.Contains("无效用户名，请重新输入！", Commands.Screen("SDKLinkUI"));
		Assert.True(UIManager.self.joinChallengeUI.activeSelf);

		Sdk.afterUpdateUserName("{\"status\":1,\"nickname\":\"Bear7\"}");
		Assert.Equal("Bear7", ChallengeManger.self.NickName);
		Assert.Equal("portrait2", ChallengeManger.self.MyPortrait);
		Assert.False(UIManager.self.joinChallengeUI.activeSelf);
		Assert.True(UIManager.self.challengeNewUI.activeSelf);
	}

	const string GroupReply = "{\"status\":1,\"time\":24080,\"type\":2,\"gid\":270,\"myrank\":{\"rank\":3,\"score\":300},"
		+ "\"rank\":[{\"uid\":\"501\",\"nickname\":\"Ann\",\"rank\":1,\"score\":\"9000\"},{\"uid\":\"502\",\"nickname\":\"Bob\",\"rank\":2,\"score\":\"700\"},"
		+ "{\"uid\":\"503\",\"nickname\":\"Bear\",\"rank\":3,\"score\":\"300\"}],\"baomin\":{\"groupId\":270,\"machId\":88}}";

	[Fact]
	public void GroupPkSignUpPaysTheCoinFeeAndKeepsTheGroupForTheMatch()
	{
		Registered();
		Boot();
		PlayerData.self.AddCoin(2000);
		Run("click MainUI OnChallengeClick");
		Assert.True(UIManager.self.challengeNewUI.activeSelf);
		Sdk.onGotSignData(SignReply);
		string screen = Commands.Screen("challengeNewUI");
		Assert.Contains("fullCoinNumLabel: \"120\"", screen);
		Assert.Contains("diamond1NumLabel: \"9\"", screen);
		Assert.Contains("fullCoinFeeLabel: \"x2000\"", screen);

		Run("click challengeNewUI OnFullCoinClick");
		Sdk.onGetPKBaomingData(GroupReply);
		Assert.Equal(1000, PlayerData.Coin);
		Assert.Equal((int)SignType.Full_Coin, PlayerPrefs.GetInt("FullCoinSignType"));
		Assert.Equal(270, PlayerPrefs.GetInt("FullCoinGroupId"));
		Assert.Equal("88", PlayerPrefs.GetString("LastMatchId"));
		Assert.Equal(SignType.Full_Coin, ChallengeManger.self.enterSignType);
		Assert.Equal(270, ChallengeManger.groupId);
		Assert.True(UIManager.self.RoleUI.activeSelf);
	}

	// Signed up for the coin group 270 of match 88.
	static void JoinedCoinGroup()
	{
		Registered();
		PlayerPrefs.SetInt("FullCoinSignType", (int)SignType.Full_Coin);
		PlayerPrefs.SetInt("FullCoinGroupId", 270);
		PlayerPrefs.SetString("LastMatchId", "88");
	}

	static string RankReply(int seconds) => "{\"status\":1,\"data\":{\"time\":" + seconds + ",\"gid\":270,\"myrank\":{\"rank\":3,\"score\":300},"
		+ "\"rank\":[{\"uid\":\"501\",\"nickname\":\"Ann\",\"rank\":1,\"score\":\"9000\"},{\"uid\":\"502\",\"nickname\":\"Bob\",\"rank\":2,\"score\":\"700\"},"
		+ "{\"uid\":\"503\",\"nickname\":\"Bear\",\"rank\":3,\"score\":\"300\"},{\"uid\":\"-7\",\"nickname\":\"Cat\",\"rank\":4,\"score\":\"100\"}]}}";

	[Fact]
	public void ChallengeRankListShowsTheGroupWithTheTimeToSettlement()
	{
		JoinedCoinGroup();
		Boot();
		Run("click MainUI OnChallengeClick");
		Sdk.onGotSignData(SignReply);
		Run("click challengeNewUI OnFullCoinRankClick");
		Sdk.onGetChallengeRankData(RankReply(3725));
		EngineHost.RunSeconds(1.5f);
		Assert.True(UIManager.self.challengeUI.activeSelf);
		string screen = Commands.Screen("challengeUI");
		Assert.Contains("item_2/NameLabel: \"Bob\"", screen);
		Assert.True(Commands.Find("challengeUI/ListViewGroup/item_3/rank3").activeSelf);
		Assert.Contains("item_4/RankLabel: \"4\"", screen);
		Assert.Contains("settleTimeLabel: \"距离本次结算还剩  01:02:04\"", screen);
		Assert.Equal(new Color(248f / 255f, 138f / 255f, 0f), Commands.Find("challengeUI/ListViewGroup/item_3").GetComponent<ChallengeItem>().backGround.color); // the player's own row
		Assert.InRange(PlayerPrefs.GetInt("2501"), 1, 6); // a rival's portrait, kept by sign type and uid
	}

	[Fact]
	public void GroupSignUpIsClearedWhenTheMatchSettles()
	{
		JoinedCoinGroup();
		Boot();
		Run("click MainUI OnChallengeClick");
		Sdk.onGotSignData(SignReply);
		Run("click challengeNewUI OnFullCoinRankClick");
		Sdk.onGetChallengeRankData(RankReply(2));
		EngineHost.RunSeconds(2);
		Assert.Equal((int)SignType.Full_Coin, PlayerPrefs.GetInt("FullCoinSignType"));
		EngineHost.RunSeconds(1.5f);
		Assert.Equal(0, PlayerPrefs.GetInt("FullCoinSignType"));
		Assert.Equal(-1, PlayerPrefs.GetInt("FullCoinGroupId"));
	}

	[Fact]
	public void GroupSignUpIsClearedWhenANewMatchBegins()
	{
		JoinedCoinGroup();
		Boot();
		Run("click MainUI OnChallengeClick");
		Sdk.onGotSignData(SignReply.Replace("\"88\"", "\"89\""));
		Assert.Equal(0, PlayerPrefs.GetInt("FullCoinSignType"));
		Assert.Contains("fullCoinFeeLabel: \"x2000\"", Commands.Screen("challengeNewUI"));
	}

	[Fact]
	public void ChallengeHubCountsUnreadMessagesAndLeadsToTheGroupPk()
	{
		Registered();
		Boot();
		Sdk.onGotActivityData("{\"status\":1,\"data\":{\"type\":4,\"image\":\"\",\"value\":\"\"}}");
		Sdk.onActivityClick(); // the activity popup's picture leads to the challenge hub
		Assert.True(UIManager.self.firstUI.activeSelf);
		Sdk.msgCount("3");
		Assert.Contains("unReadNumLabel: \"3\"", Commands.Screen("firstUI"));
		Sdk.msgCount("0");
		Assert.False(Commands.Find("firstUI/unReadNumBack").activeSelf);

		Run("click firstUI OnFullPKClick");
		Assert.True(UIManager.self.choseUI.activeSelf);
		Sdk.onGotSignData(SignReply);
		Assert.Contains("fullDiamondNumLabel: \"45\"", Commands.Screen("choseUI"));
		Run("click choseUI OnEnterClick");
		Assert.False(UIManager.self.choseUI.activeSelf);
		Assert.True(UIManager.self.challengeNewUI.activeSelf);
	}

	[Fact]
	public void ServerFeesRewardsAndPointsShowOnTheSinglePkScreen()
	{
		Registered();
		Boot();
		Sdk.onGotPackageListData("{\"status\":1,\"param\":{\"tickets1\":\"500_1500_8_25_15\",\"reward1\":\"2_9000\",\"reward2\":\"3_90\","
			+ "\"reward3\":\"2_300\",\"reward4\":\"2_900\",\"reward5\":\"3_20\",\"reward6\":\"3_60\",\"rewards\":\"3_30\",\"scoreList\":\"3_4_5_6_2\"},\"charge\":[0,0]}");
		Sdk.JumpIntoGameType("singlePK");
		string screen = Commands.Screen("singleChoseUI");
		Assert.Contains("coin1JoinFeeLabel: \"x500进入\"", screen);
		Assert.Contains("diamond2JoinFeeLabel: \"x25进入\"", screen);
		Assert.Contains("coin1RewardLabel: \"x300\"", screen);
		Assert.Contains("diamond1RewardSprite: [201406191621]", screen);
		Assert.Contains("jifenLabel4: \"x6\"", screen);
		Assert.Equal(15, ChallengeManger.self.revengeFee);
	}

	[Fact]
	public void SinglePkEntryPaysTheFeeOrOffersCoinsWhenShort()
	{
		Registered();
		Boot();
		Sdk.JumpIntoGameType("singlePK");
		Sdk.onGotSignData(SignReply);
		string screen = Commands.Screen("singleChoseUI");
		Assert.Contains("pk2NumLabel: \"8\"", screen);
		Assert.Contains("coin2JoinFeeLabel: \"x2000进入\"", screen);

		Run("click singleChoseUI/GroupCoin2/Button"); // 2000 coins, the player has 1000
		Assert.Equal(1000, PlayerData.Coin);
		Assert.Equal(0, PlayerPrefs.GetInt("SingleCoin2SignType"));

		Run("click singleChoseUI/GroupCoin1/Button"); // 600 coins
		Assert.Equal(400, PlayerData.Coin);
		Assert.Equal((int)SignType.Single_Coin1, PlayerPrefs.GetInt("SingleCoin1SignType"));
		Assert.Equal(SignType.Single_Coin1, ChallengeManger.self.enterSignType);
		Assert.False(UIManager.self.singleChoseUI.activeSelf);
		Assert.True(UIManager.self.RoleUI.activeSelf);
	}

	// Signed up for the 600-coin single PK, on the role screen.
	static void EnteredSinglePk()
	{
		Registered();
		Boot();
		AssetManager.self.isShowStartScene = false; // no intro cut-scene
		Sdk.JumpIntoGameType("singlePK");
		Sdk.onGotSignData(SignReply);
		Run("click singleChoseUI/GroupCoin1/Button");
	}

	[Fact]
	public void SinglePkMatchesARivalAndStartsTheRun()
	{
		EnteredSinglePk();
		Run("click MainUI OnPlay");
		Assert.True(UIManager.self.vsUI.activeSelf);
		Assert.Contains("enmeyName: \"正在匹配对手\"", Commands.Screen("vsUI"));
		Sdk.onGetSinglePKBaomingData("{\"status\":1,\"baomin\":{\"uuid\":\"1844\",\"nickname\":\"Rival\",\"score\":\"2500\"}}");
		Assert.Equal(3, ChallengeManger.self.singleEnemyPKInfo.imageIndex);
		EngineHost.RunSeconds(7);
		Assert.Contains("enemyNameLabel: \"Rival\"", Commands.Screen("vsUI"));
		EngineHost.RunSeconds(3);
		Assert.False(UIManager.self.vsUI.activeSelf);
		Assert.True(UIManager.self.GameRunUI.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("SingleCoin1SignType")); // the entry is used up
		Assert.Equal(1844, ChallengeManger.groupId);
	}

	[Fact]
	public void SinglePkWithoutAReplyClosesTheMatchScreen()
	{
		EnteredSinglePk();
		Run("click MainUI OnPlay");
		EngineHost.RunSeconds(13);
		Assert.True(UIManager.self.vsUI.activeSelf);
		EngineHost.RunSeconds(2);
		Assert.False(UIManager.self.vsUI.activeSelf);
		Assert.Equal((int)SignType.Single_Coin1, PlayerPrefs.GetInt("SingleCoin1SignType")); // still paid for
	}

	[Fact]
	public void SinglePkRunBeatingTheRivalEndsOnTheWinScreen()
	{
		EnteredSinglePk();
		Run("click MainUI OnPlay");
		Sdk.onGetSinglePKBaomingData("{\"status\":1,\"baomin\":{\"uuid\":\"1844\",\"nickname\":\"Rival\",\"score\":\"5\"}}");
		RunIntoTheRoad();
		Assert.True(UIManager.self.RescurrectionUI.activeSelf);
		Run("click RescurrectionUI OnClose");
		Assert.Equal(VSState.Win, ChallengeManger.self.vsUIState);
		Assert.True(UIManager.self.vsUI.activeSelf);
		string screen = Commands.Screen("vsUI");
		Assert.Contains("stateSprite: [PKVictory]", screen);
		Assert.Contains("label3: \"你赢了\"", screen);
		Assert.Contains("enemyScore: \"5\"", screen);
	}

	[Fact]
	public void RevengePaysTheDiamondFeeAndStartsAgainstTheRival()
	{
		Registered();
		Boot();
		AssetManager.self.isShowStartScene = false;
		Run("click MainUI OnMainPlay");
		Sdk.revengePKUser("{\"uuid\":\"1845\",\"msgId\":\"9\",\"nickname\":\"Rival\",\"score\":\"2000\"}");
		Assert.Equal(0, PlayerData.Diamond); // the 20-diamond fee
		Assert.Equal(SignType.Single_revenge, ChallengeManger.self.enterSignType);
		Assert.Equal(9, ChallengeManger.self.singleEnemyPKInfo.msgId);
		Assert.True(UIManager.self.vsUI.activeSelf);
		Assert.Contains("enmeyName: \"Rival\"", Commands.Screen("vsUI"));
		EngineHost.RunSeconds(6.5f);
		Assert.False(UIManager.self.vsUI.activeSelf);
		Assert.True(UIManager.self.GameRunUI.activeSelf);

		Billing.AnswerPaid = true;
		Sdk.revengePKUser("{\"uuid\":\"1845\",\"msgId\":\"10\",\"nickname\":\"Rival\",\"score\":\"2000\"}"); // no diamonds left: charge 17 is asked for
		EngineHost.RunSeconds(0.5f);
		Assert.Equal(70, PlayerData.Diamond);
	}

	const string LeaderboardReply = "{\"status\":1,\"data\":{\"time\":90061,\"count\":1234,\"myrank\":{\"nickname\":\"Bear\",\"score\":\"800\",\"rank\":12},"
		+ "\"rank\":[{\"uid\":\"1\",\"nickname\":\"Ann\",\"score\":\"9000\",\"rank\":1},{\"uid\":\"2\",\"nickname\":\"Bob\",\"score\":\"7000\",\"rank\":2}],"
		+ "\"reward\":{\"game\":{\"gold\":300,\"goods\":\"9_5\"}}}}";

	[Fact]
	public void LeaderboardListsThePlayersWithTheOwnRowAndOffersThePrize()
	{
		Boot();
		Run("click SDKLinkUI showRank");
		Assert.True(UIManager.self.RankPanelUI.activeSelf);
		Sdk.onGotRankInfo(LeaderboardReply);
		string screen = Commands.Screen("RankPanelUI");
		Assert.Contains("listView/item_2/nameLabel: \"Bob\"", screen);
		Assert.Contains("listView/item_2/rankLabel: \"2\"", screen);
		Assert.Contains("myRank/nameLabel: \"我\"", screen);
		Assert.Contains("myRank/rankLabel: \"12\"", screen);
		Assert.Contains("curRankLabel: \"实时排行榜 共有1234玩家在线\"", screen);
		Assert.Contains("overTimeLabel: \"大奖倒计时:1天1时1分\"", screen);
		// A later, shorter list shows only its own players.
		Sdk.onGotRankInfo(LeaderboardReply.Replace(",{\"uid\":\"2\",\"nickname\":\"Bob\",\"score\":\"7000\",\"rank\":2}", ""));
		EngineHost.RunFrames(1); // the old rows go at the frame's end
		Assert.Contains("listView/item_1/nameLabel: \"Ann\"", Commands.Screen("RankPanelUI"));
		Assert.DoesNotContain("Bob", Commands.Screen("RankPanelUI"));
		Assert.True(Commands.Find("RankPanelUI/getButton").activeSelf);
		Run("click RankPanelUI onGetRewardClick");
		Assert.False(Commands.Find("RankPanelUI/getButton").activeSelf);
		Assert.True(Commands.Find("RankPanelUI/lastButton").activeSelf);
	}

	[Fact]
	public void Rank360ModeAsksForTheNetworkAndThe360PageEntersItWithItsOwnProps()
	{
		PlayerPrefs.SetInt("isGuide", 1);
		Boot();
		AssetManager.self.isShowStartScene = false;
		Run("click MainUI OnRank360Btn");
		Assert.Contains("请保持网络通畅！", Commands.Screen("SDKLinkUI"));
		Assert.False(UIManager.self.Rank360UI.activeSelf);

		Run("send SDKLinkUI rank360EnterRoleUI 360uid"); // the 360 page's "enter"
		Assert.Empty(EngineHost.Exceptions);
		Assert.True(Sdk.is360RankPkModel);
		Assert.Equal("360uid", PlayerData.self.uid);
		Assert.True(UIManager.self.RoleUI.activeSelf);
		Run("click MainUI OnPlay");
		EngineHost.RunSeconds(0.5f); // past the start piece's ShowStartUI trigger
		Assert.True(UIManager.self.StartGameUI.activeSelf);
		Assert.Equal(10, Rank360PropInfo.self.haveReviveTime);
		Assert.Equal(9, Rank360PropInfo.self.haveStartFlyerTime); // the automatic start flight took one of the ten
		Assert.Equal(0, PropManager.self.GetPropNum(PropType.STARTFLYER));
	}

	[Fact]
	public void DeathRelayHandsTheRunToTheChosenRoleForAFreeDailyChance()
	{
		PlayerPrefs.SetInt("isGuide", 1);
		Boot();
		AssetManager.self.isShowStartScene = false;
		Run("click MainUI OnMainPlay");
		Run("click RoleUI OnClickDeathRelayButton");
		Assert.True(UIManager.self.DeathRelayPanleUI.activeSelf);
		Assert.Contains("todayCount: \"2\"", Commands.Screen("DeathRelayPanleUI"));
		Run("click DeathRelayPanleUI/Roles/2");
		Assert.Contains("selectedRoleName: \"熊二\"", Commands.Screen("DeathRelayPanleUI"));
		Assert.True(Commands.Find("DeathRelayPanleUI/Highlights/2").activeSelf);
		Assert.False(Commands.Find("DeathRelayPanleUI/Highlights/1").activeSelf);
		Run("click DeathRelayPanleUI OnSure");
		Assert.False(UIManager.self.DeathRelayPanleUI.activeSelf);

		Run("click MainUI OnPlayNew");
		Run("click PropUI StartGame");
		EngineHost.RunSeconds(0.5f);
		Assert.True(UIManager.self.GameRunUI.activeSelf);
		Assert.Equal("Player_1(Clone)", PlayerControl.self.role.name);
		for (int second = 0; second < 60 && PlayerControl.self.role.name == "Player_1(Clone)"; second++)
			EngineHost.RunSeconds(1f); // no dodge: the road's obstacle ends the runner's run
		EngineHost.RunSeconds(0.5f);
		Assert.False(UIManager.self.RescurrectionUI.activeSelf); // the relay role runs on
		Assert.NotEqual(GameState.Die, Master.gameState);
		Assert.Equal("Player_2(Clone)", PlayerControl.self.role.name);
		Assert.Equal(1, PlayerPrefs.GetInt("todayDeathRelayFreeCount"));
		EngineHost.RunSeconds(3f); // past the relay's invincibility
		RunIntoTheRoad();
		Assert.True(UIManager.self.RescurrectionUI.activeSelf); // one relay a join
		Assert.Equal(1, PlayerPrefs.GetInt("todayDeathRelayFreeCount"));
	}

	[Fact]
	public void DeathRelayWithoutFreeChancesSellsInfiniteRelayForDiamonds()
	{
		PlayerPrefs.SetInt("isGuide", 1);
		Boot();
		PlayerData.self.AddDiamond(200);
		Run("click MainUI OnMainPlay");
		for (int i = 0; i < 2; i++) // the two free chances of the day, used up
		{
			Run("click RoleUI OnClickDeathRelayButton");
			Run("click DeathRelayPanleUI/Roles/2");
			Run("click DeathRelayPanleUI OnSure");
			Assert.True(BearGameManager.getInstance().mInf.getDeathRelayData().isCanRelay);
		}
		Run("click RoleUI OnClickDeathRelayButton");
		Assert.Contains("todayCount: \"0\"", Commands.Screen("DeathRelayPanleUI"));
		Run("click DeathRelayPanleUI OnSure");
		Assert.True(UIManager.self.DeathRelayPanleUI.activeSelf);
		Assert.Contains("今日免费次数用完", Commands.Screen("commonShowTipUI"));
		Run("click commonShowTipUI OnSure");
		Assert.Equal(80, PlayerData.Diamond);
		Assert.Equal(1, PlayerPrefs.GetInt("InfiniteCount"));
		Assert.False(UIManager.self.DeathRelayPanleUI.activeSelf); // chosen with the new chance
		Run("click RoleUI OnClickDeathRelayButton");
		Assert.Contains("todayCount: \"无限\"", Commands.Screen("DeathRelayPanleUI"));
	}
}
