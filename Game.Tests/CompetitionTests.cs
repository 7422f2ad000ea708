using System.IO;
using UnityEngine;
using Xunit;

// Competition, CP contest, challenge and PK, ranks, 360 rank mode, death relay (competition-pk-rank).
// The server is not here: its replies are given to AldeniaSDK's callbacks as the phone would.
public class CompetitionTests : GameTest
{
	static AldeniaSDK Sdk => PlatformSDKManager.instance.aldeniaSdk;

	static void Run(string command) => Commands.Run(command, TextWriter.Null);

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

		Run("click competitionUI onGoClick");
		Assert.Equal(500, PlayerData.Coin);
		Assert.True(Sdk.isjoinComptition);
		Assert.False(UIManager.self.competitionUI.activeSelf);
		Assert.True(UIManager.self.RoleUI.activeSelf);
	}

	static void Dump(string name, string text) => File.WriteAllText("/tmp/g11-" + name + ".txt", text);

	[Fact]
	public void CompetitionConditionShortOfDiamondsOffersTheChargeAndAPaidChargeLetsThePlayerIn()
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
	}

	// A wall across the runner's lane, as a road prefab holds one, that ends the run.
	static void WallAhead()
	{
		var wall = new GameObject("wall");
		var box = wall.AddComponent<BoxCollider>();
		box.size = new Vector3(0.8f, 2f, 1f);
		wall.transform.position = PlayerControl.self.transform.position + PlayerControl.self.transform.forward * 10f;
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
		EngineHost.RunSeconds(0.5f);
		WallAhead();
		EngineHost.RunSeconds(2.5f);
		Assert.True(UIManager.self.RescurrectionUI.activeSelf);
		Run("click RescurrectionUI OnClose");
		Assert.True(UIManager.self.competitionCountUI.activeSelf);
		string screen = Commands.Screen("competitionCountUI");
		Dump("count", screen + string.Join("\n", EngineHost.Exceptions) + "\n" + Master.gameState + " " + BearUIManager.getInstance().mInf.GetGameScore());
		int score = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore() * (1f + ExpManager.self.curLevel / 100f));
		Assert.True(score > 0);
		Assert.Contains("scoreLabel: \"" + score + "\"", screen);

		Sdk.onGotRankDataAfterUpload(CompetitionReply);
		Assert.Contains("item_1/nameLabel: \"Ann\"", Commands.Screen("competitionCountUI"));
		Run("click competitionCountUI onRestartClick");
		Dump("count2", Commands.Screen("") + string.Join("\n", EngineHost.Exceptions));
		Assert.False(UIManager.self.competitionCountUI.activeSelf);
		Assert.True(UIManager.self.RoleUI.activeSelf);
		Assert.True(Sdk.isjoinComptition);
	}

	const string SignReply = "{\"status\":1,\"data\":{\"machId\":\"88\",\"1\":120,\"2\":45,\"11\":7,\"12\":8,\"13\":9,\"14\":10,\"cpcount\":321}}";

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
		Run("click FIFAUI/startBtn");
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
		Dump("fifa", Commands.Screen("FIFARoleTipUI"));
		Assert.Contains("拥有2个角色才能参加！是否立即解锁熊二？", Commands.Screen("FIFARoleTipUI"));
	}

	// A player who took part before: nickname and portrait are kept, the guide is done.
	static void Registered()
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
		Commands.Find("joinChallengeUI/nameInput").GetComponent<UIInput>().text = "  ";
		Run("click joinChallengeUI OnJoinClick");
		Assert.Contains("请输入昵称！", Commands.Screen("SDKLinkUI"));

		Commands.Find("joinChallengeUI/nameInput").GetComponent<UIInput>().text = "Bear";
		Run("click joinChallengeUI OnPortraitClick");
		Run("click joinChallengeUI OnJoinClick");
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
		Dump("rank", screen);
		Assert.Contains("item_2/NameLabel: \"Bob\"", screen);
		Assert.True(Commands.Find("challengeUI/ListViewGroup/item_3/rank3").activeSelf);
		Assert.Contains("item_4/RankLabel: \"4\"", screen);
		Assert.Contains("settleTimeLabel: \"距离本次结算还剩  01:02:04\"", screen);
		Assert.Equal(new Color(248f / 255f, 138f / 255f, 0f), Commands.Find("challengeUI/ListViewGroup/item_3").GetComponent<ChallengeItem>().backGround.color);
	}

	[Fact]
	public void GroupSignUpIsClearedWhenTheMatchSettlesOrANewMatchBegins()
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

		PlayerPrefs.SetInt("FullDiamondSignType", (int)SignType.Full_Diamond); // joined the diamond group of match 88 meanwhile
		Sdk.onGotSignData(SignReply.Replace("\"88\"", "\"89\""));
		Assert.Equal(0, PlayerPrefs.GetInt("FullDiamondSignType"));
	}
}
