using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The collection event: jewel pickups in a run, the server's event data and day, the daily
// challenge, the collection screen with its box, the reward reveal, the pearl shop, the
// lack-fragment prompt, fragment info and the run's jewel summary.
public class JewelTests : GameTest
{
	// The server's event reply (AldeniaSDK.onGotCollectionData): six fragment pictures and names,
	// four day rewards, then the box's prizes ("reward|rate"; a rate of 0 is left out).
	const string EventReply = "{\"status\":\"1\",\"data\":{\"id\":\"1001\"," +
		"\"images\":\"http://img/1.png,http://img/2.png,http://img/3.png,http://img/4.png,http://img/5.png,http://img/6.png\"," +
		"\"game_icon\":\"\",\"icon\":\"\",\"isable\":\"1\",\"text\":\"集碎片\",\"reward_image\":\"\"," +
		"\"reward\":\"head;2_500|0;2_1000|0;2_1500|0;2_2000|0;3_600|5;2_60000|10;3_100|15;2_10000|30;10_50|20;9_50|20;2_1|0\"," +
		"\"fragment_name\":\"红,黄,蓝,绿,青,紫\"}}";

	// The server's package-list reply with its date (AldeniaSDK.onGotPackageListData).
	static string DayReply(string date) => "{\"status\":\"1\",\"param\":{\"datetimes\":\"" + date + " 10:00:00\"},\"charge\":[]}";

	static AldeniaSDK Sdk => PlatformSDKManager.instance.aldeniaSdk;
	static JewelManager Jewels => JewelManager.instance;
	static bool Shown(GameObject panel) => panel.activeInHierarchy;

	// A jewel on the road a few steps ahead of the runner (the road prefab's JewelItemTrigger with its box).
	static GameObject JewelAhead(float ahead)
	{
		var player = PlayerControl.self.transform;
		var jewel = new GameObject("jewel");
		jewel.SetActive(false);
		var box = jewel.AddComponent<BoxCollider>();
		box.size = new Vector3(0.8f, 2f, 1f);
		box.center = new Vector3(0f, 1f, 0f);
		box.isTrigger = true;
		jewel.AddComponent<JewelItemTrigger>();
		jewel.transform.parent = MapManager.self.curMap.transform;
		jewel.transform.position = player.position + player.forward * ahead - new Vector3(0f, player.position.y, 0f);
		jewel.SetActive(true);
		return jewel;
	}

	// A player who took part in a PK before, on the main menu.
	static void BootPkPlayer()
	{
		CompetitionTests.Registered();
		Boot();
		AssetManager.self.isShowStartScene = false; // no intro cut-scene
		PropManager.self.isFlyAuto = false; // the runner stays on the road (no automatic start flight)
	}

	// A single PK run (the 600-coin entry) in which the pickup happens, then the road's obstacle ends it; closing the
	// win screen, then the results after their count-up (ScoreCountPanel.OnClose) opens the run's jewel summary, as the game reaches it.
	static void PkRun(System.Action pickup)
	{
		Sdk.JumpIntoGameType("singlePK");
		Sdk.onGotSignData(CompetitionTests.SignReply);
		Run("click singleChoseUI/GroupCoin1/Button");
		Run("click MainUI OnPlay");
		Sdk.onGetSinglePKBaomingData("{\"status\":1,\"baomin\":{\"uuid\":\"1844\",\"nickname\":\"Rival\",\"score\":\"5\"}}");
		for (int frame = 0; frame < 600 && Master.gameState != GameState.Playing; frame++) EngineHost.RunFrames(1); // the match screen
		Run("swipe left"); // off the coins' line, where the road sets its own jewels: the run's jewels are the pickup's alone
		EngineHost.RunSeconds(0.5f);
		pickup();
		RunIntoTheRoad();
		Run("click RescurrectionUI OnClose");
		Run("click vsUI OnSureClick"); // the win screen's button
		EngineHost.RunSeconds(2f);
		Run("click ScoreCountUI OnClose");
	}

	// After a PK run with a jewel: the jewel summary, then its "to the event" button.
	static void OpenCollectionScreen()
	{
		BootPkPlayer();
		PkRun(() => JewelAhead(3));
		Run("click JewelResultPanelUI OnCheckActivity");
	}

	// The event open with a server day and the network on, as the daily challenge needs.
	static void EventDay(string date)
	{
		EngineHost.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Sdk.onGotCollectionData(EventReply);
		Sdk.onGotPackageListData(DayReply(date));
	}

	[Fact]
	public void AJewelPickedUpInARunIsSavedCountedForTodayAndFliesToTheHud()
	{
		StartRun();
		var jewel = JewelAhead(3);
		EngineHost.RunSeconds(1);
		Assert.False(jewel.activeSelf); // taken off the road
		Assert.True(Jewels.isShowJewelResultUI);
		// This jewel (and any the road itself held): counted for the run and saved for today.
		var picked = Enumerable.Range(0, 7).Where(i => Jewels.getJewelCount[i] > 0).ToList();
		Assert.NotEmpty(picked);
		foreach (int i in picked)
		{
			Assert.Equal(Jewels.getJewelCount[i], Jewels.GetTodaySelectCount((JewelType)i));
			Assert.Contains("TodayCount" + i, EngineHost.Prefs.Select(kv => kv.Key));
		}
		EngineHost.RunSeconds(3.5f); // the picture flies to the HUD's fragment row and lights its slot
		var hud = UIManager.self.GameRunUI.GetComponent<GameRunUI>();
		Assert.True(hud.EverydayTask.activeSelf);
		for (int i = 0; i < 7; i++)
			if (Jewels.GetTodaySelectCount((JewelType)i) == 0) Assert.NotSame(Jewels.jewelTex[i], hud.fragments[i].mainTexture);
		Assert.Contains(picked, i => hud.fragments[i].mainTexture == Jewels.jewelTex[i]);
	}

	[Fact]
	public void EachColourIsGivenOnceADayAndTheRoadShowsNoJewelWhenAllAreTaken()
	{
		Boot();
		Assert.True(Jewels.AddJewelInGame(JewelType.REDJEWEL));
		Assert.False(Jewels.AddJewelInGame(JewelType.REDJEWEL));
		Assert.Equal(2, Jewels.GetJewelValue(JewelType.REDJEWEL, "0000")); // 1 to start with, 1 picked
		for (int i = 1; i < 6; i++) Jewels.AddJewelInGame((JewelType)i);
		for (int i = 0; i < 10; i++) Assert.True(Jewels.AddJewelInGame(JewelType.PEARL));
		Assert.False(Jewels.AddJewelInGame(JewelType.PEARL));
		Assert.Equal(JewelType.NONE, Jewels.GetRandomItem());

		var jewel = new GameObject("jewel");
		jewel.AddComponent<BoxCollider>().isTrigger = true;
		jewel.AddComponent<JewelItemTrigger>();
		Assert.False(jewel.activeSelf);
	}

	[Fact]
	public void TheEventReplyOpensTheEventAndAClosedReplyEndsIt()
	{
		Boot();
		Sdk.onGotCollectionData(EventReply);
		Assert.True(Jewels.isOpenActivity);
		Assert.Equal("1001", Jewels.ActivityID);
		Assert.Equal(new[] { "2_500", "2_1000", "2_1500", "2_2000" }, Jewels.taskRewardInfo);
		Assert.Equal(6, Jewels.jRewardItems.Count);
		Assert.Equal("紫", Jewels.fragmentRealNames[5]);
		Jewels.AddJewelInGame(JewelType.BLUEJEWEL);
		Assert.Equal(4, Jewels.GetJewelValue(JewelType.BLUEJEWEL, "1001"));
		Assert.Equal("1001_1_3_4_3_3_3", Jewels.GetJewelStringData());

		Sdk.onGotCollectionData("");
		Assert.True(Jewels.isOpenActivity);
		Sdk.onGotCollectionData("{\"status\":\"0\"}");
		Assert.False(Jewels.isOpenActivity);
		Assert.Equal("0000", Jewels.ActivityID);
	}

	[Fact]
	public void TheServerDayResetsTodaysPickupsAndCountsTheLoginStreak()
	{
		Boot();
		EventDay("2024-03-05");
		Assert.Equal(1, Jewels.loginDay);
		for (int i = 0; i < 6; i++) Jewels.AddJewelInGame((JewelType)i);
		Run("click MainUI OnEverydayTaskUIOpen");
		Run("click EverydayTaskPanelUI OnGetReward");
		Assert.Equal(1, Jewels.EveryDayTaskCompleteCount());

		Sdk.onGotPackageListData(DayReply("2024-03-06"));
		Assert.Equal(2, Jewels.loginDay);
		Assert.False(Jewels.isCompleteTodayTask);
		Assert.Equal(0, Jewels.GetTodaySelectCount(JewelType.REDJEWEL));
		Assert.Equal(1, Jewels.EveryDayTaskCompleteCount());

		Sdk.onGotPackageListData(DayReply("2024-03-08")); // a day missed: the streak starts again
		Assert.Equal(1, Jewels.loginDay);
	}

	[Fact]
	public void TheDailyChallengeGivesTheDayRewardOnceAllSixColoursArePicked()
	{
		Boot();
		EventDay("2024-03-05");
		Run("click MainUI OnEverydayTaskUIOpen");
		Assert.True(Shown(UIManager.self.EverydayTaskPanelUI));
		Assert.Contains("rewardCount0: \"500\"", Commands.Screen("EverydayTaskPanelUI"));
		Run("click EverydayTaskPanelUI OnGetReward");
		Assert.Contains("任务未完成", Commands.Screen("SDKLinkUI"));
		Assert.Equal(1000, PlayerData.Coin);

		for (int i = 0; i < 6; i++) Jewels.AddJewelInGame((JewelType)i);
		Run("click EverydayTaskPanelUI OnGetReward");
		Assert.Equal(1500, PlayerData.Coin);
		Assert.Equal(1, PlayerPrefs.GetInt("isCompleteTodayTask"));
		Assert.True(Shown(UIManager.self.EverydayTaskPanelUI.GetComponent<EverydayTaskUI>().GotRewardButton));
		Assert.Contains("X500", Commands.Screen("SDKLinkUI"));
	}

	[Fact]
	public void TheDailyChallengeNeedsTheNetworkAndTheEventAndGivesADrawOnDayFive()
	{
		Boot();
		Sdk.onGotPackageListData(DayReply("2024-03-05"));
		Run("click MainUI OnEverydayTaskUIOpen");
		Assert.Contains("请联网重新登录游戏", Commands.Screen("SDKLinkUI"));
		EngineHost.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Run("click MainUI OnEverydayTaskUIOpen");
		Assert.Contains("每日任务尚未开启", Commands.Screen("SDKLinkUI"));
		Assert.False(Shown(UIManager.self.EverydayTaskPanelUI));

		// Four days claimed in a row before today (the saved streak), then the fifth day.
		PlayerPrefs.SetInt("LoginDayCount", 4);
		PlayerPrefs.SetInt("LastDayOfYear", 65);
		PlayerPrefs.SetInt("isCompleteTodayTask", 1);
		EventDay("2024-03-06");
		Assert.Equal(5, Jewels.loginDay);
		Run("click MainUI OnEverydayTaskUIOpen");
		for (int i = 0; i < 6; i++) Jewels.AddJewelInGame((JewelType)i);
		int coins = PlayerData.Coin, diamonds = PlayerData.Diamond;
		Run("click EverydayTaskPanelUI OnGetReward");
		Assert.True(Shown(UIManager.self.JewelGetRewardPanelUI));
		Assert.Contains(Jewels.jRewardItems, r => r.rewardInfo == Jewels.rewardInfoStr);
		Assert.True(PlayerData.Coin > coins || PlayerData.Diamond > diamonds || Jewels.rewardInfoStr.StartsWith("9_") || Jewels.rewardInfoStr.StartsWith("10_"));
	}

	[Fact]
	public void TheFirstBoxGives2888CoinsForOneOfEachColourAndIsGivenOnce()
	{
		OpenCollectionScreen();
		Assert.True(Shown(UIManager.self.JewelPanelUI));
		string screen = Commands.Screen("JewelPanelUI");
		Assert.Contains("pearlCount: \"拥有珍珠: 0\"", screen);
		Assert.Contains("openButtonlabel: \"免费兑换\"", screen);
		int red = Jewels.GetJewelValue(JewelType.REDJEWEL, "0000"), coins = PlayerData.Coin;

		Run("click JewelPanelUI OnOpenBoxButton");
		Assert.Equal(coins + 2888, PlayerData.Coin);
		Assert.Equal(red - 1, Jewels.GetJewelValue(JewelType.REDJEWEL, "0000"));
		Assert.Equal(0, PlayerPrefs.GetInt("isFirstGetJewelBox", 1));
		Assert.True(Shown(UIManager.self.JewelGetRewardPanelUI));
		Assert.Contains("openButtonlabel: \"立即兑换\"", Commands.Screen("JewelPanelUI")); // red is used up, no pearls
	}

	[Fact]
	public void LaterBoxesTakeTenPearlsForEachMissingColourOrAskForMore()
	{
		OpenCollectionScreen();
		Run("click JewelPanelUI OnOpenBoxButton"); // the first box: red is used up
		Run("click JewelPanelUI OnOpenBoxButton");
		Assert.True(Shown(UIManager.self.LackFragmentPanelUI)); // no pearls for the missing red
		Run("click LackFragmentPanelUI OnCloseButton");

		Jewels.AddPearl(25);
		int coins = PlayerData.Coin, diamonds = PlayerData.Diamond, yellow = Jewels.GetJewelValue(JewelType.YELLOWJEWEL, "0000");
		Run("click JewelPanelUI OnOpenBoxButton");
		Assert.Equal(15, Jewels.GetJewelValue(JewelType.PEARL, "0000"));
		Assert.Equal(yellow - 1, Jewels.GetJewelValue(JewelType.YELLOWJEWEL, "0000"));
		Assert.Contains(Jewels.jRewardItemsFromLocal, r => r.rewardInfo == Jewels.rewardInfoStr);
		Assert.True(PlayerData.Coin > coins || PlayerData.Diamond > diamonds || Jewels.rewardInfoStr.StartsWith("9_") || Jewels.rewardInfoStr.StartsWith("10_"));

		// Without pearls in use, a missing colour asks for more.
		Run("click JewelGetRewardPanelUI OnClose");
		UIManager.self.JewelPanelUI.GetComponent<JewelUI>().AutoUsePearl.value = false;
		Run("click JewelPanelUI ChangeIsAutoUsePearlValue");
		Run("click JewelPanelUI OnOpenBoxButton");
		Assert.True(Shown(UIManager.self.LackFragmentPanelUI));
		Assert.Equal(15, Jewels.GetJewelValue(JewelType.PEARL, "0000"));
	}

	[Fact]
	public void TheRewardRevealShowsThePrizeAndClosesOnlyAfterItsAnimation()
	{
		OpenCollectionScreen();
		Run("click JewelPanelUI OnOpenBoxButton");
		Assert.Contains("rewardDes: \"金币x2888\"", Commands.Screen("JewelGetRewardPanelUI"));
		Run("click JewelGetRewardPanelUI OnClose");
		Assert.True(Shown(UIManager.self.JewelGetRewardPanelUI));
		EngineHost.RunSeconds(3);
		Run("click JewelGetRewardPanelUI OnClose");
		Assert.False(Shown(UIManager.self.JewelGetRewardPanelUI));
		Assert.True(Shown(UIManager.self.JewelPanelUI));
	}

	[Fact]
	public void ThePearlShopSellsPearlPacksThroughBilling()
	{
		OpenCollectionScreen();
		Run("click JewelPanelUI OnJewelShopButton");
		string screen = Commands.Screen("JewelShopPanelUI");
		Assert.Contains("smallCount: \"x60\"", screen);
		Assert.Contains("bigPrice: \"12 元\"", screen);

		Run("click JewelShopPanelUI OnBuySmallItem");
		EngineHost.RunFrames(2);
		Assert.Equal(0, Jewels.GetJewelValue(JewelType.PEARL, "0000"));

		Billing.AnswerPaid = true;
		Run("click JewelShopPanelUI OnBuyBigItem");
		EngineHost.RunFrames(2);
		Billing.AnswerPaid = false;
		Assert.Equal(160, Jewels.GetJewelValue(JewelType.PEARL, "0000"));
		Assert.Contains("pearlCount: \"160\"", Commands.Screen("JewelShopPanelUI"));
		Run("click JewelShopPanelUI OnClose");
		Assert.Contains("拥有珍珠: 160", Commands.Screen("JewelPanelUI"));
	}

	[Fact]
	public void TheLackPromptSellsPearlsOrSendsThePlayerToARun()
	{
		OpenCollectionScreen();
		Run("click JewelPanelUI OnOpenBoxButton"); // the first box: red is used up
		Run("click JewelGetRewardPanelUI OnClose");
		Run("click JewelPanelUI OnOpenBoxButton");
		Run("click LackFragmentPanelUI OnPayButton");
		Assert.Contains("OnSureLabel: \"购  买\"", Commands.Screen("LackFragmentPanelUI"));
		Run("click LackFragmentPanelUI OnSureButton");
		EngineHost.RunFrames(2);
		Assert.True(Shown(UIManager.self.LackFragmentPanelUI)); // not paid
		Billing.AnswerPaid = true;
		Run("click LackFragmentPanelUI OnSureButton");
		EngineHost.RunFrames(2);
		Billing.AnswerPaid = false;
		Assert.Equal(60, Jewels.GetJewelValue(JewelType.PEARL, "0000"));
		Assert.False(Shown(UIManager.self.LackFragmentPanelUI));

		Run("click JewelPanelUI OnFragmentButton");
		Run("click FragmentInfoPanelUI OnCollection");
		Run("click LackFragmentPanelUI OnFreeButton");
		Run("click LackFragmentPanelUI OnSureButton");
		Assert.False(Shown(UIManager.self.LackFragmentPanelUI));
		Assert.False(Shown(UIManager.self.JewelPanelUI));
		Assert.True(Shown(UIManager.self.RoleUI)); // the run's role choice
	}

	[Fact]
	public void FragmentInfoShowsEachCountAndMarksMissingOnesRed()
	{
		OpenCollectionScreen();
		Run("click JewelPanelUI OnOpenBoxButton"); // the first box: red is used up
		Run("click JewelPanelUI OnFragmentButton");
		var info = UIManager.self.FragmentInfoPanelUI.GetComponent<FragmentInfo>();
		Assert.Equal("x0", info.counts[0].text);
		Assert.Equal(Color.red, info.counts[0].color);
		Assert.Equal("x" + Jewels.GetJewelValue(JewelType.BLUEJEWEL, "0000"), info.counts[2].text);
		Assert.Equal(Color.white, info.counts[2].color);
		Run("click FragmentInfoPanelUI OnClose");
		Assert.False(Shown(UIManager.self.FragmentInfoPanelUI));
	}

	[Fact]
	public void TheRunSummaryListsThisRunsJewels()
	{
		BootPkPlayer();
		var type = JewelType.NONE;
		PkRun(() => { JewelAhead(3); EngineHost.RunSeconds(1); type = (JewelType)System.Array.FindIndex(Jewels.getJewelCount, n => n > 0); });
		Assert.True(Shown(UIManager.self.JewelResultPanelUI));
		string screen = Commands.Screen("JewelResultPanelUI");
		Assert.Contains("itemsLocal0: [" + Jewels.GetJewelSpriteName((int)type) + "]", screen);
		Assert.Contains("itemsLocal0/count: \"x1\"", screen);
		Assert.True(Shown(UIManager.self.JewelResultPanelUI.GetComponent<JewelResultUI>().OnSureButton));
		Run("click JewelResultPanelUI OnSure");
		Assert.False(Shown(UIManager.self.JewelResultPanelUI));
		Assert.Equal(0, Jewels.getJewelCount.Sum());
	}

	[Fact]
	public void TheRunSummaryOffersPearlsWhenAFewAreMissing()
	{
		OpenCollectionScreen();
		Run("click JewelPanelUI OnOpenBoxButton"); // the first box: red is used up, 10 pearls short
		Run("click JewelGetRewardPanelUI OnClose");
		Run("click JewelPanelUI OnClose");
		PkRun(() => { });
		Assert.False(Shown(UIManager.self.JewelResultPanelUI)); // no jewel in that run
		PkRun(() => Jewels.AddJewelInGame(JewelType.PEARL)); // the pickup path of the road's trigger
		var result = UIManager.self.JewelResultPanelUI.GetComponent<JewelResultUI>();
		Assert.True(Shown(result.BuyPearl));
		Assert.Contains("160珍珠", result.buyDes.text);

		Billing.AnswerPaid = true;
		Run("click JewelResultPanelUI OnBuyPearlButton");
		EngineHost.RunFrames(2);
		Billing.AnswerPaid = false;
		Assert.Equal(161, Jewels.GetJewelValue(JewelType.PEARL, "0000"));
		Assert.False(Shown(UIManager.self.JewelResultPanelUI));
		Assert.True(Shown(UIManager.self.JewelPanelUI));
	}
}
