using System;
using System.IO;
using UnityEngine;
using Xunit;

// Daily rewards and sign-in, the lottery wheel and the role slot machine, red packets and red
// envelopes, card flip, the prize board, Christmas gifts, the rank reward claim, gift offers, the
// monthly card and the tap-chest bonus.
public class RewardsTests : GameTest
{

	static string Decoded(string key) => MD5Code.Decode(PlayerPrefs.GetString(key));


	static int Count(string text, string part)
	{
		int n = 0;
		for (int i = text.IndexOf(part); i >= 0; i = text.IndexOf(part, i + part.Length)) n++;
		return n;
	}

	// ---- daily login reward and egg smash (SevenDayRewardUI) ----

	[Fact]
	public void TheDailyRewardSmashesAFreeEggAndPaysTheLoginDay()
	{
		Boot();
		var panel = UIManager.self.sevenDayRewardUI.gameObject;
		Assert.True(panel.activeSelf);
		Assert.Contains("本次免费", Commands.Screen("sevenDayRewardUI"));

		Run("click sevenDayRewardUI/rightEggBtn");
		EngineHost.RunSeconds(2.5f);
		Assert.Equal("1", Decoded("todayPoundTime"));
		Assert.Contains("AlertTip(Clone)", Commands.Screen("SDKLinkUI")); // the prize's tip

		int coins = PlayerData.Coin;
		Run("click sevenDayRewardUI OnSure");
		Assert.Equal(coins + 500, PlayerData.Coin); // day 1: 500 coins
		Assert.False(panel.activeSelf);
		Assert.Equal(DateTime.Now.Day + "_1_1", Decoded("loginDay"));
	}

	[Fact]
	public void OnTheFirstDayAThirdSmashWaitsForTomorrow()
	{
		Boot();
		for (int i = 0; i < 2; i++)
		{
			Run("click sevenDayRewardUI/leftEggBtn");
			EngineHost.RunSeconds(3.5f);
		}
		Assert.Contains("请明天再来试试", Commands.Screen("sevenDayRewardUI"));
		int coins = PlayerData.Coin;
		string log = Log(() => { Run("click sevenDayRewardUI/leftEggBtn"); EngineHost.RunSeconds(3.5f); });
		Assert.Equal("2", Decoded("todayPoundTime"));
		Assert.Equal(coins, PlayerData.Coin);
		Assert.DoesNotContain("doCharge", log);
	}

	[Fact]
	public void AfterTheFirstDayAThirdSmashCosts2000Coins()
	{
		// Day 2 of the login run, opened for the second time today, with both free smashes used.
		PlayerPrefs.SetString("loginDay", MD5Code.Encode(DateTime.Now.Day + "_2_1"));
		PlayerPrefs.SetString("todayLoginTime", MD5Code.Encode("1"));
		PlayerPrefs.SetString("todayPoundTime", MD5Code.Encode("2"));
		Boot();
		Assert.Contains("2000", Commands.Screen("sevenDayRewardUI"));

		Run("click sevenDayRewardUI/rightEggBtn"); // 1000 coins: too few
		Assert.True(UIManager.self.lackCoinDiamond.gameObject.activeSelf);
		Assert.Equal("2", Decoded("todayPoundTime"));

		PlayerData.self.AddCoin(2000);
		Run("click sevenDayRewardUI/rightEggBtn");
		Assert.Equal(1000, PlayerData.Coin); // paid 2000 (the prize comes when the egg breaks)
		Assert.Equal("3", Decoded("todayPoundTime"));
	}

	// ---- 7-day sign-in (newSignInUI, SignInManager, DateManager) ----

	// Nothing in the game opens the sign-in panel (PlatformSDKManager.initMainGameUI asks
	// isShowSignInPanel and drops the answer), so the test shows it as an opener would.
	[Fact]
	public void TheSignInGrantsTheDaysRowOnceADay()
	{
		Boot();
		UIManager.self.ShowPanel(UIManager.self.NewSignInPanel, true);
		Assert.False(UIManager.self.MainUI.activeSelf); // the sign-in replaces the menu

		Run("click NewSignInPanel DrawBtn");
		Assert.Equal(1500, PlayerData.Coin); // day 1: "2_500"
		Assert.Equal(1, PlayerPrefs.GetInt("SignCount"));
		Assert.True(DateManager.Instance.isTodayTaken());
		Assert.Contains("NewSignInPanel/SignInDays: \"1\"", Commands.Screen("NewSignInPanel"));
		Assert.True(Commands.Find("NewSignInPanel/day1").activeSelf);

		Run("click NewSignInPanel DrawBtn"); // again today: refused
		Assert.Equal(1500, PlayerData.Coin);
		Assert.Equal(1, PlayerPrefs.GetInt("SignCount"));

		Run("click NewSignInPanel Close");
		Assert.True(UIManager.self.MainUI.activeSelf);
	}

	[Fact]
	public void PastTheEighthDayTheSignInRepeatsTheEighthRow()
	{
		PlayerPrefs.SetInt("SignCount", 8);
		Boot();
		UIManager.self.ShowPanel(UIManager.self.NewSignInPanel, true);
		Run("click NewSignInPanel DrawBtn");
		Assert.Equal(8, PlayerPrefs.GetInt("SignCount"));
		Assert.Equal(1500, PlayerData.Coin); // row 8: "2_500"
	}

	// ---- lottery wheel (LotteryUI) ----

	[Fact]
	public void ALotterySpinCosts1000CoinsAndStopsOnThePrize()
	{
		Boot();
		Run("click MainUI OnLottery");
		Assert.True(UIManager.self.LotteryUI.activeSelf);
		string log = Log(() => Run("click LotteryUI OnStart"));
		Assert.Contains("Coinvalue0", log); // 1000 coins paid (the prize, granted at once, may add some back)
		Assert.Equal(1, PlayerPrefs.GetInt("doLotteryNum"));
		Run("click LotteryUI OnClose"); // refused while the wheel turns
		Assert.True(UIManager.self.LotteryUI.activeSelf);

		EngineHost.RunSeconds(8);
		// The needle stops on the sector of the prize drawn (targetAward - 1, 36 degrees a sector).
		var lottery = UIManager.self.LotteryUI.GetComponent<LotteryUI>();
		int drawn = (int)typeof(LotteryUI).GetField("targetAward", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(lottery) - 1;
		Assert.Equal(drawn, (int)((lottery.needle.transform.localRotation.eulerAngles.z + 18) / 36) % 10);
		Run("click LotteryUI OnClose");
		Assert.False(UIManager.self.LotteryUI.activeSelf);
	}

	[Fact]
	public void WithoutTheCoinsTheLotteryOffersATopUpAndDoesNotSpin()
	{
		Boot();
		PlayerData.self.AddCoin(-500);
		Run("click MainUI OnLottery");
		Run("click LotteryUI OnStart");
		Assert.True(UIManager.self.lackCoinDiamond.gameObject.activeSelf);
		Assert.Equal(500, PlayerData.Coin);
		Assert.Equal(0, PlayerPrefs.GetInt("doLotteryNum"));
	}

	// ---- role slot machine (RoleLotteryUI, RoleLotteryManager) ----

	// Nothing opens the slot machine, and its data comes only as a download whose address the
	// server never sends: offline the download stops and the slot machine gets no prizes.
	[Fact]
	public void OfflineTheRoleSlotMachineLoadsNoPrizes()
	{
		Boot();
		bool loaded = false;
		RoleLotteryManager.Instance.InitRoleLottery(() => loaded = true);
		EngineHost.RunSeconds(1);
		Assert.False(loaded);
		Assert.Empty(RoleLotteryUI.RoleLotteryList);
		Assert.Equal("", PlayerUtils.GetString("RoleLotteryManager__", ""));
		// Once an address comes, the next call downloads; the failed download bumps the bundle's version.
		Run("net on");
		RoleLotteryManager.Instance.resUrl = "http://localhost/rolelottery.unity3d";
		RoleLotteryManager.Instance.InitRoleLottery(() => loaded = true);
		EngineHost.RunSeconds(1);
		Assert.False(loaded);
		Assert.Equal("http://localhost/rolelottery.unity3d", PlayerUtils.GetString("RoleLotteryManager__", ""));
		Assert.Equal(2, PlayerUtils.GetInt("ROLELOTTERY_VERSION", 1));
	}

	// ---- red-packet game (RedPacketUI) ----

	// Nothing in the game opens the red-packet panel; the test shows it as an opener would.
	[Fact]
	public void ARedPacketCostsItsPriceAndGrantsItsRewards()
	{
		Boot();
		UIManager.self.ShowPanel(UIManager.self.RedPacketUI, true);
		EngineHost.RunSeconds(3.5f); // the packet's clips, then the price buttons
		Assert.Contains("btnLeft/payNum: \"x100\"", Commands.Screen("RedPacketUI")); // guide step 1
		Assert.Equal(1, PlayerPrefs.GetInt("Is_Red_Packet_Guided_"));

		Run("click RedPacketUI OnButtonLeft");
		Assert.Equal(900, PlayerData.Coin);
		Assert.Equal(1, PlayerPrefs.GetInt(PlayerData.PlayerPrefs_RedPacket + DateTime.Now.ToShortDateString()));
		Assert.True(Commands.Find("RedPacketUI/step2").activeSelf);

		Run("click RedPacketUI OnOpen");
		Assert.True(Commands.Find("RedPacketUI/step3").activeSelf);
		string screen = Commands.Screen("RedPacketUI");
		Assert.Equal(2, Count(screen, "RedPacketItem(Clone)/lab")); // two rewards
		// The packet's own draw is given: each coin and diamond reward shown (its icon, then its count) reaches the player.
		Assert.Equal(900 + Drawn(screen, "201406191623"), PlayerData.Coin);
		Assert.Equal(20 + Drawn(screen, "201406191621"), PlayerData.Diamond);
	}

	static int Drawn(string screen, string icon)
	{
		int sum = 0;
		foreach (System.Text.RegularExpressions.Match m in System.Text.RegularExpressions.Regex.Matches(screen, "icon: \\[" + icon + "\\]\n.*/lab: \"x(\\d+)\""))
			sum += int.Parse(m.Groups[1].Value);
		return sum;
	}

	[Fact]
	public void ARedPacketIsRefusedAtTheDailyCapOrWithoutTheCoins()
	{
		PlayerPrefs.SetInt(PlayerData.PlayerPrefs_RedPacket + DateTime.Now.ToShortDateString(), 20);
		Boot();
		UIManager.self.ShowPanel(UIManager.self.RedPacketUI, true);
		EngineHost.RunSeconds(3.5f);
		Run("click RedPacketUI OnButtonLeft");
		Assert.Equal(1000, PlayerData.Coin);
		Assert.False(Commands.Find("RedPacketUI/step2").activeSelf);

		PlayerPrefs.SetInt(PlayerData.PlayerPrefs_RedPacket + DateTime.Now.ToShortDateString(), 0);
		Run("click RedPacketUI OnButtonRight"); // 1 diamond
		Assert.Equal(19, PlayerData.Diamond);
		PlayerData.self.AddCoin(-1000);
		Run("click RedPacketUI OnButtonLeft"); // 100 coins, none left
		Assert.True(UIManager.self.lackCoinDiamond.gameObject.activeSelf);
	}

	// ---- card flip (CardUI, CardItemUI, CardManager) ----

	[Fact]
	public void ACardFlipGrantsThePickedCardAndShowsTheRest()
	{
		Boot();
		bool? closed = null;
		CardUI.Show(result => closed = result); // as the revive screen does after a run of 300 m
		var cards = CardUI.instance.cards;
		Run("click CardUIPanel/card1 OnClickCard");
		EngineHost.RunSeconds(2);
		Assert.True(cards[0].isShowContent);
		Assert.Contains("AlertTipWithPic(Clone)", Commands.Screen("SDKLinkUI"));
		for (int i = 1; i < 5; i++) Assert.True(cards[i].isShowContent);
		Assert.False(cards[5].isShowContent); // the member card stays hidden for a non-member
		Assert.True(CardUI.instance.rlButton.activeSelf); // collect the rest

		Run("click CardUIPanel/card2 OnClickCard"); // one pick only
		Assert.Equal("fpgn_6", cards[0].spBg.spriteName);
		Run("click CardUIPanel OnClose");
		Assert.True(closed);
		Assert.False(UIManager.self.CardUIPanel.activeSelf);
	}

	[Fact]
	public void TheMemberCardAsksANonMemberToBuyVip()
	{
		Boot();
		CardUI.Show(null);
		Run("click CardUIPanel/card6 OnClickCard");
		Assert.False(CardUI.instance.cards[5].isShowContent);
		Assert.True(UIManager.self.VIPPurchasePanel.activeSelf);
	}

	[Fact]
	public void CollectingAllCardsCosts60DiamondsAndGrantsTheOthers()
	{
		Boot();
		CardUI.Show(null);
		Run("click CardUIPanel/card1 OnClickCard");
		EngineHost.RunSeconds(2);
		int diamonds = PlayerData.Diamond; // 20, and the picked card's diamonds if any: too few
		Run("click CardUIPanel CollectionAll");
		Assert.True(UIManager.self.lackCoinDiamond.gameObject.activeSelf);
		Assert.Equal(diamonds, PlayerData.Diamond);

		PlayerData.self.AddDiamond(100);
		int expected = PlayerData.Diamond - 60; // 60 paid, then the four other cards (not the member card) are granted
		for (int i = 1; i < 5; i++)
			if (CardUI.instance.cards[i].bindItem.id == "3") expected += CardUI.instance.cards[i].bindItem.count;
		Run("click CardUIPanel CollectionAll");
		Assert.Equal(expected, PlayerData.Diamond);
		Assert.False(CardUI.instance.rlButton.activeSelf);
		Assert.All(CardUI.instance.cards.GetRange(0, 5), c => Assert.Equal("fpgn_6", c.spBg.spriteName));
	}

	// ---- prize board (PuzzleUI) ----

	[Fact]
	public void ThePrizeBoardCountsTheCardsAndVouchersHeld()
	{
		ItemDropMgr.SetCard(0, 0, 2);
		ItemDropMgr.SetCard(0, 3, 1);
		ItemDropMgr.SetCard(2, 1, 1);
		Boot();
		Run("click MainUI OnPuzzle");
		string screen = Commands.Screen("PuzzleUI");
		Assert.Contains("puzzleNum1: \"2张\"", screen);
		Assert.Contains("puzzleNum2: \"0张\"", screen);
		Assert.Contains("puzzleNum3: \"1张\"", screen);
		Assert.True(Commands.Find("PuzzleUI/goBtn").activeSelf); // not all 16 yet
		Assert.False(Commands.Find("PuzzleUI/getBtn").activeSelf);
	}

	// ---- Christmas gifts (ChristmasGiftPushUI, ChristmasRewardUI) ----

	[Fact]
	public void TheChristmasTreeGivesThreeGiftsADay()
	{
		Boot();
		Run("click MainUI OnChristmasGiftButtonClick");
		for (int left = 2; left >= 0; left--)
		{
			Run("click ChristmasGiftPushPanel OnGetGiftButtonClick");
			Assert.Equal(left, PlayerPrefs.GetInt("ChristmasGiftTimes"));
			Assert.True(UIManager.self.JewelGetRewardPanelUI.activeSelf);
			UIManager.self.ShowPanel(UIManager.self.JewelGetRewardPanelUI, false);
		}
		Assert.Contains("明天来领取圣诞节礼物吧", Commands.Screen("ChristmasGiftPushPanel"));
		Run("click ChristmasGiftPushPanel OnGetGiftButtonClick");
		Assert.False(UIManager.self.JewelGetRewardPanelUI.activeSelf);
	}

	[Fact]
	public void TheLastChristmasGiftSellsRoleNineWhenTheServerSaysSo()
	{
		PlayerPrefs.SetInt("ChristmasGiftTimes", 1);
		PlayerPrefs.SetInt("Christmas_DayCount", DateTime.Today.DayOfYear);
		Boot();
		PlatformSDKManager.instance.aldeniaSdk.onGotPackageListData("{\"status\":\"1\",\"param\":{\"localOrChargeGift\":\"1\"},\"charge\":[]}");
		Run("click MainUI OnChristmasGiftButtonClick");
		Run("click ChristmasGiftPushPanel OnGetGiftButtonClick");
		Assert.True(UIManager.self.ChristmasRewardPanel.activeSelf);

		Run("click ChristmasRewardPanel OnClickBuyBtn");
		EngineHost.RunSeconds(0.5f); // the billing answers: not paid
		Assert.False(RoleManager.self.IsRoleUnlock(9));
		Assert.Equal(1, PlayerPrefs.GetInt("ChristmasGiftTimes"));

		Billing.AnswerPaid = true;
		Run("click ChristmasRewardPanel OnClickBuyBtn");
		EngineHost.RunSeconds(0.5f);
		Assert.True(RoleManager.self.IsRoleUnlock(9));
		Assert.Equal(0, PlayerPrefs.GetInt("ChristmasGiftTimes"));
		Assert.False(UIManager.self.ChristmasRewardPanel.activeSelf);
	}

	// ---- red envelopes, lucky bag and point redemption (RedEnvolopeUI, RedPaperManager, ConversionBtn) ----

	// The role screen's red-envelope button, then the envelope flies out until it can be opened.
	// RedEnvolopeUI is internal to the game: its fields are read by name.
	sealed class RedEnvelope
	{
		readonly Component ui;
		public RedEnvelope(Component ui) { this.ui = ui; }
		object Field(string name) => ui.GetType().GetField(name).GetValue(ui);
		public GameObject Button(string name) => (GameObject)Field(name);
		public int PropsCount => ((System.Collections.IList)Field("propsTemp")).Count;
	}

	static RedEnvelope OpenRedEnvelopes()
	{
		Run("click MainUI OnShop");
		Run("click RoleUI RedEnvolopeBtn");
		Assert.True(UIManager.self.RedEnvolopePanel.activeSelf);
		Assert.False(UIManager.self.RoleUI.activeSelf);
		EngineHost.RunSeconds(8); // the icons show and fly in, then the envelope flies out
		var ui = new RedEnvelope(UIManager.self.RedEnvolopePanel.GetComponent("RedEnvolopeUI"));
		Assert.True(ui.Button("btn_OpenRedEnvolope").activeSelf);
		return ui;
	}

	[Fact]
	public void TheDaysFirstRedEnvelopeIsFreeAndGrantsItsRewards()
	{
		Boot();
		var ui = OpenRedEnvelopes();
		int apples = ItemDropMgr.GetFoodApple();
		Run("click RedEnvolopePanel btn_OpenRedEnvolopeFun");
		Assert.Equal(1000, PlayerData.Coin); // free
		Assert.Equal(1, PlayerPrefs.GetInt("redEnvolopePoint"));
		Assert.True(DateManager.Instance.isTodayActivityTaken(RoleUI.self.redEnvelopeActivity));
		EngineHost.RunSeconds(3);
		Assert.Equal(4, ui.PropsCount); // the free row (level 4): two of three, one of two, and an apple
		Assert.Equal(4, Count(Commands.Screen("RedEnvolopePanel"), "/prop/Num:"));
		Assert.True(ItemDropMgr.GetFoodApple() > apples); // the row's apple, granted
		Assert.Contains("fillContentLabel: \"1/500\"", Commands.Screen("RedEnvolopePanel"));
		Assert.True(ui.Button("btn_DrawRedEnvolope").activeSelf);
	}

	[Fact]
	public void TheNextRedEnvelopeCostsItsLevelsPriceAndMorePoints()
	{
		Boot();
		var ui = OpenRedEnvelopes();
		Run("click RedEnvolopePanel btn_OpenRedEnvolopeFun");
		EngineHost.RunSeconds(3);
		Run("click RedEnvolopePanel btn_DrawRedEnvolopeFun"); // level 2: 500 coins
		Assert.Contains("label_cost: \"x 500\"", Commands.Screen("RedEnvolopePanel"));
		EngineHost.RunSeconds(4);
		Assert.True(ui.Button("btn_OpenRedEnvolope").activeSelf);
		int coins = PlayerData.Coin;
		Run("click RedEnvolopePanel btn_OpenRedEnvolopeFun");
		Assert.Equal(coins - 500, PlayerData.Coin);
		Assert.Equal(3, PlayerPrefs.GetInt("redEnvolopePoint")); // 1 + 2
		Assert.Equal(2, PlayerPrefs.GetInt(DateManager.Instance.getTodayStr() + "EnterTimes"));
	}

	[Fact]
	public void WithoutTheCoinsARedEnvelopeOffersATopUp()
	{
		DateManager.Instance.setTodayActivityTaken("redEnvelopeActivity"); // today's free opening is used (RoleUI.redEnvelopeActivity)
		Boot();
		PlayerData.self.AddCoin(-900);
		var ui = OpenRedEnvelopes();
		Assert.Contains("label_cost: \"x 200\"", Commands.Screen("RedEnvolopePanel")); // level 1: 200 coins
		Run("click RedEnvolopePanel btn_OpenRedEnvolopeFun");
		Assert.True(UIManager.self.lackCoinDiamond.gameObject.activeSelf);
		Assert.Equal(100, PlayerData.Coin);
		Assert.Equal(0, PlayerPrefs.GetInt("redEnvolopePoint"));
		Assert.True(ui.Button("btn_OpenRedEnvolope").activeSelf);
	}

	[Fact]
	public void RedEnvelopePointsRedeemEachBundleOnce()
	{
		PlayerPrefs.SetInt("redEnvolopePoint", 10);
		Boot();
		OpenRedEnvelopes();
		int magnets = PropManager.self.GetPropNum(PropType.MAGIC);
		Run("click RedEnvolopePanel/conversion1"); // 10 points: 3 magnets and 3 start flights
		Assert.Equal(1, PlayerPrefs.GetInt("isConvertedlevel1"));
		Assert.Equal(magnets + 3, PropManager.self.GetPropNum(PropType.MAGIC));
		Run("click RedEnvolopePanel/conversion1");
		Assert.Equal(magnets + 3, PropManager.self.GetPropNum(PropType.MAGIC));

		Run("click RedEnvolopePanel/conversion2"); // 25 points: not reached
		Assert.Equal(0, PlayerPrefs.GetInt("isConvertedlevel2"));
	}

	[Fact]
	public void AtTheServersRateTheLuckyBagComesAndSellsARoleOnlyWhenPaid()
	{
		Boot();
		// The server's switches: lucky bags by rate, always at level 1.
		PlatformSDKManager.instance.aldeniaSdk.onGotPackageListData("{\"status\":\"1\",\"param\":{\"isLuckyBagByRate\":\"1\",\"LuckyBagDrawRate\":\"1_100\"},\"charge\":[]}");
		Run("click MainUI OnShop");
		Run("click RoleUI RedEnvolopeBtn");
		EngineHost.RunSeconds(2.5f); // the bag drops in
		var ui = new RedEnvelope(UIManager.self.RedEnvolopePanel.GetComponent("RedEnvolopeUI"));
		Assert.True(ui.Button("btn_OpenLuckyBag").activeSelf);
		Run("click RedEnvolopePanel btn_OpenLuckyBagFun");
		EngineHost.RunSeconds(11); // the bag's two particle effects, then the role on offer
		Assert.True(ui.Button("btn_DrawLuckyBag").activeSelf);
		Assert.Contains("购买全部", Commands.Screen("RedEnvolopePanel"));

		Run("click RedEnvolopePanel btn_DrawLuckyBagFun");
		EngineHost.RunSeconds(0.5f); // not paid
		Assert.False(RoleManager.self.IsRoleUnlock(4) || RoleManager.self.IsRoleUnlock(8) || RoleManager.self.IsRoleUnlock(9));

		Billing.AnswerPaid = true;
		Run("click RedEnvolopePanel btn_DrawLuckyBagFun");
		EngineHost.RunSeconds(0.5f);
		Assert.True(RoleManager.self.IsRoleUnlock(4) || RoleManager.self.IsRoleUnlock(8) || RoleManager.self.IsRoleUnlock(9));
	}

	// ---- rank reward claim (RewardPanel, from the rank panel) ----

	const string RankReply = "{\"status\":\"1\",\"data\":{\"time\":\"3600\",\"count\":\"2\","
		+ "\"myrank\":{\"nickname\":\"me\",\"score\":\"500\",\"rank\":\"2\"},"
		+ "\"rank\":[{\"uid\":\"1\",\"nickname\":\"top\",\"score\":\"900\",\"rank\":\"1\"},{\"uid\":\"2\",\"nickname\":\"me\",\"score\":\"500\",\"rank\":\"2\"}],"
		+ "\"reward\":{\"game\":{\"gold\":\"300\",\"goods\":\"9_5\"}}}}";

	[Fact]
	public void ARankRewardIsShownAndClaimed()
	{
		Boot();
		SDKLinkUIManager.instance.showRank(); // as the prize menu's rank button does
		var rank = UIManager.self.RankPanelUI.GetComponent<RankPanel>();
		Assert.False(rank.getButton.activeSelf);
		PlatformSDKManager.instance.aldeniaSdk.onGotRankInfo(RankReply);
		Assert.True(rank.getButton.activeSelf);

		Run("click RankPanelUI onGetRewardClick");
		Assert.Contains("rewardTips: \"获得:钻石 x300.抽奖机会 x5.\"", Commands.Screen("SDKLinkUI"));

		EngineHost.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		string log = Log(() => Run("click rewardPanel onRecieveClick"));
		Assert.Contains("putMyReward()", log); // the claim goes to the server
		Assert.Null(PlatformSDKManager.instance.aldeniaSdk.reward.gameReward);
		Assert.DoesNotContain("rewardTips", Commands.Screen("SDKLinkUI"));
	}

	// ---- gift offers and pushes ----

	[Fact]
	public void TheOneYuanPackIsGrantedOnlyWhenPaid()
	{
		Boot();
		Run("click MainUI OnYiyuanButton");
		Assert.True(UIManager.self.RewardUI.activeSelf);
		Assert.Contains("购买价格 8 元", Commands.Screen("RewardUI")); // pack 39

		Run("click RewardUI OnReceive");
		EngineHost.RunSeconds(0.5f); // not paid
		Assert.Equal(20, PlayerData.Diamond);
		Assert.True(UIManager.self.RewardUI.activeSelf);

		Billing.AnswerPaid = true;
		Run("click RewardUI OnReceive");
		EngineHost.RunSeconds(0.5f);
		Assert.Equal(100, PlayerData.Diamond); // "3_80,..."
		Assert.Equal(2000, PlayerData.Coin);
		Assert.Equal(1, PlayerUtils.GetInt("GetYiyuanCount", 0));
		Assert.False(UIManager.self.RewardUI.activeSelf);
	}

	[Fact]
	public void AServerPushedGiftBoxGivesItsFreePageThenOffersThePaidOne()
	{
		Boot();
		// The server's switch: a gift box (type 2: a free page, then a paid one) on the role screen, always, once a session.
		PlatformSDKManager.instance.aldeniaSdk.onGotPackageListData("{\"status\":\"1\",\"param\":{\"DoubleGiftBox\":\"2_2_100_1\"},\"charge\":[]}");
		Run("click MainUI OnShop");
		Assert.True(UIManager.self.giftClickUI.activeSelf);
		Assert.Contains("免费礼包", Commands.Screen("giftClickUI"));
		Run("click giftClickUI OnClose"); // the free page cannot be closed
		Assert.True(UIManager.self.giftClickUI.activeSelf);

		Run("click giftClickUI OnClickBuy");
		Assert.Equal(1100, PlayerData.Coin); // "2_100,1_2_1"
		Assert.Contains("特惠礼包", Commands.Screen("giftClickUI"));
		Run("click giftClickUI OnClickBuy");
		EngineHost.RunSeconds(0.5f); // charge 37, not paid
		Assert.True(UIManager.self.giftClickUI.activeSelf);
		Run("click giftClickUI OnClose");
		Assert.False(UIManager.self.giftClickUI.activeSelf);
		Assert.Equal(1, PlayerUtils.GetInt("DoubleGiftBoxManager_2", 0));
	}

	[Fact]
	public void ClosingTheDailyRewardBouncesTheRoleOrVipGiftWhichSellsOnlyWhenPaid()
	{
		PlayerPrefs.SetInt("firstin", 1);
		Boot();
		PlatformSDKManager.instance.aldeniaSdk.onGotPackageListData("{\"status\":\"1\",\"param\":{\"isShowBounce\":\"1\"},\"charge\":[]}");
		EngineHost.RunSeconds(1);
		Run("click sevenDayRewardUI ClosePoundEgg");
		bool role = UIManager.self.roleGiftGroup.activeSelf;
		Assert.True(role ^ UIManager.self.vipGiftGroup.activeSelf);

		string offer = role ? "roleGiftGroup onRoleGiftClick" : "vipGiftGroup onVipGiftClick";
		Run("click " + offer);
		EngineHost.RunSeconds(0.5f); // not paid
		Assert.False(role ? RoleManager.self.IsUnLockAll() : VipManager.instance.getVipLevel() > 0);

		Billing.AnswerPaid = true;
		UIManager.self.ShowPanel(role ? UIManager.self.roleGiftGroup : UIManager.self.vipGiftGroup, true);
		Run("click " + offer);
		EngineHost.RunSeconds(0.5f);
		Assert.True(role ? RoleManager.self.IsUnLockAll() : VipManager.instance.getVipLevel() > 0);
	}

	[Fact]
	public void TheLimitedGiftShowsWhereTheServerSaysAndSellsCharge37()
	{
		Boot();
		PlatformSDKManager.instance.aldeniaSdk.onGotPackageListData("{\"status\":\"1\",\"param\":{\"isShowSmallAmountGift\":\"1\",\"SmallAmountGiftProbability\":\"100\",\"SmallAmountGiftPos\":\"2\"},\"charge\":[]}");
		Run("click MainUI OnShop"); // position 2: the role screen
		Assert.True(UIManager.self.LimitGiftUI.activeSelf);
		Assert.Contains("剩余： 1964", Commands.Screen("LimitGiftUI"));
		string log = Log(() => { Run("click LimitGiftUI OnClickBuyButton"); EngineHost.RunSeconds(0.5f); });
		Assert.Contains("doCharge", log);
		Assert.True(UIManager.self.LimitGiftUI.activeSelf); // not paid
	}

	[Fact]
	public void TheCharacterPushSellsRoleTenWithTheFeedingPackOnlyWhenPaid()
	{
		PlayerPrefs.SetInt("isGuide", 1); // the guide is done
		Boot();
		PlatformSDKManager.instance.aldeniaSdk.onGotPackageListData("{\"status\":\"1\",\"param\":{\"isPushGuangtouqiang\":\"1\"},\"charge\":[]}");
		Run("click MainUI/PlayButton0"); // the first play of the session pushes role 10
		var push = UIManager.self.GuangtouqiangPushPanelUI;
		Assert.True(push.activeSelf);
		Run("click GuangtouqiangPushPanelUI OnBuyBtnClick");
		EngineHost.RunSeconds(0.5f); // charge 40, not paid
		Assert.False(push.activeSelf);
		Assert.False(RoleManager.self.IsRoleUnlock(10));

		Billing.AnswerPaid = true;
		UIManager.self.ShowPanel(push, true);
		Run("click GuangtouqiangPushPanelUI OnBuyBtnClick");
		EngineHost.RunSeconds(0.5f);
		Assert.True(RoleManager.self.IsRoleUnlock(10));
		Assert.Equal(140, PlayerData.Diamond); // the pack's 120 diamonds
	}

	[Fact]
	public void TheRoleScreensSuperGiftAddsItsPropsWhenPaid()
	{
		Boot();
		Run("click MainUI OnShop");
		Run("click RoleUI OnSuperGift");
		Assert.True(UIManager.self.superGriftGroup.activeSelf);
		int magnets = PropManager.self.GetPropNum(PropType.Magnet);
		Billing.AnswerPaid = true;
		Run("click superGriftGroup BuyParkage"); // charge 18, as the super gift
		Assert.False(UIManager.self.superGriftGroup.activeSelf);
		EngineHost.RunSeconds(0.5f);
		Assert.Equal(magnets + 6, PropManager.self.GetPropNum(PropType.Magnet));
		Assert.Equal(20, PlayerData.Diamond); // not charge 18's plain 140 diamonds
	}

	// Nothing shows the sell-payment offer or the bounce role gift, and nothing calls ShowGiftsBoxManager.TryShow or sets its
	// server config; the tests open them as their openers would.
	[Fact]
	public void TheSellPaymentOfferBillsCharge17AndGivesNothingUnpaid()
	{
		Boot();
		UIManager.self.ShowPanel(UIManager.self.sellPaymentGroup, true);
		string log = Log(() => { Run("click sellPaymentGroup onSellPaymentClick"); EngineHost.RunSeconds(0.5f); });
		Assert.Contains("doCharge(17)", log);
		Assert.Contains("not paid", log);
		Assert.Equal(20, PlayerData.Diamond);
		Assert.False(MainUI.self.sellpaymentBtn.activeSelf);
	}

	[Fact]
	public void TheBounceRoleGiftBillsCharge29AndUnlocksNothingUnpaid()
	{
		Boot();
		Commands.Find("BounceRoleGiftUI").SetActive(true);
		string log = Log(() => { Run("click BounceRoleGiftUI OnBuy"); EngineHost.RunSeconds(0.5f); });
		Assert.Contains("doCharge(29)", log);
		Assert.Contains("not paid", log);
		Assert.False(RoleManager.self.IsUnLockAll());
		Run("click BounceRoleGiftUI OnClose");
		Assert.False(Commands.Find("BounceRoleGiftUI").activeSelf);
	}

	[Fact]
	public void TheGiftPushShowsTheServersGiftOnItsPageAndBillsCharge608Unpaid()
	{
		Boot();
		ShowGiftsBoxManager.Instance.GetType().GetField("giftServerCfg", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
			.SetValue(ShowGiftsBoxManager.Instance, "6_1_100_1"); // the server's config: gift 6 on the main menu, always, once
		ShowGiftsBoxManager.Instance.TryShow(GiftPushPageId.主界面);
		Assert.True(UIManager.self.ShowGiftBoxPushUI.activeSelf);
		Assert.Contains("[gift_6_button]", Commands.Screen("ShowGiftBoxPushUI"));
		string log = Log(() => { Run("click ShowGiftBoxPushUI OnClickBuy"); EngineHost.RunSeconds(0.5f); });
		Assert.Contains("doCharge(608)", log);
		Assert.Contains("not paid", log);
		Assert.False(RoleManager.self.IsRoleUnlock(8));
		Run("click ShowGiftBoxPushUI OnClose");
		ShowGiftsBoxManager.Instance.TryShow(GiftPushPageId.主界面); // shown its one time
		Assert.False(UIManager.self.ShowGiftBoxPushUI.activeSelf);
	}

	// ---- monthly card (CUPayMonthlyUI) ----

	// Only ShowGiftsBoxManager opens the card, and nothing calls it; the test opens it as it would.
	[Fact]
	public void TheMonthlyCardIsBoughtOnlyWhenPaidAndRunsThirtyDays()
	{
		Boot();
		CUPayMonthlyUI.Show();
		Assert.Contains("[CUButton1]", Commands.Screen("CUPayMonthlyUI")); // to buy
		Run("click CUPayMonthlyUI OnButtonReceive");
		EngineHost.RunSeconds(0.5f); // charge 42, not paid
		Assert.False(CUPayMonthlyUI.IsAlreadyBuy());

		Billing.AnswerPaid = true;
		Run("click CUPayMonthlyUI OnButtonReceive");
		EngineHost.RunSeconds(0.5f);
		Assert.True(CUPayMonthlyUI.IsAlreadyBuy());
		Assert.Equal(DateTime.Now.AddDays(30).ToShortDateString(), PlayerPrefs.GetString("CU_Pay_Monthly_End_Day_"));
		Assert.Contains("[CUButton3]", Commands.Screen("CUPayMonthlyUI")); // today's claim is the purchase
	}

	[Fact]
	public void ABoughtMonthlyCardClaimsOnceADayUntilItExpires()
	{
		PlayerPrefs.SetInt("is_CU_Pay_Monthly_Enable_", 1);
		PlayerPrefs.SetString("CU_Pay_Monthly_End_Day_", DateTime.Now.AddDays(10).ToShortDateString());
		Boot();
		CUPayMonthlyUI.Show();
		Assert.Contains("[CUButton2]", Commands.Screen("CUPayMonthlyUI")); // to claim
		Run("click CUPayMonthlyUI OnButtonReceive");
		Assert.Equal(60, JewelManager.instance.GetJewelValue(JewelType.PEARL)); // charge 42's award: 60 pearls
		Assert.Contains("[CUButton3]", Commands.Screen("CUPayMonthlyUI"));
		Run("click CUPayMonthlyUI OnButtonReceive"); // claimed today
		Assert.Equal(60, JewelManager.instance.GetJewelValue(JewelType.PEARL));

		PlayerPrefs.SetString("CU_Pay_Monthly_End_Day_", DateTime.Now.AddDays(-1).ToShortDateString()); // expired
		CUPayMonthlyUI.Show();
		Assert.Contains("[CUButton1]", Commands.Screen("CUPayMonthlyUI"));
		Assert.False(CUPayMonthlyUI.IsAlreadyBuy());
	}

	// ---- tap-chest bonus (ClickDemoUI) ----

	// Nothing calls the panel's openPanel; the test opens it as a scene button would.
	[Fact]
	public void TappingTheChestFliesOutRewardsAndChargesOnce()
	{
		Boot();
		var chest = Commands.Find("ClickDemoUI").GetComponent<ClickDemoUI>();
		chest.openPanel();
		Action tap = () => { chest.gameObject.SendMessage("btnClick"); EngineHost.Step(); }; // the chest's button
		string log = Log(() => { for (int i = 0; i < 39; i++) tap(); });
		Assert.DoesNotContain("doCharge", log); // under 80% of the 50 taps
		Assert.NotEmpty(chest.rewardItemList);
		log = Log(() => { for (int i = 0; i < 20; i++) tap(); EngineHost.RunSeconds(0.5f); });
		Assert.Equal(1, Count(log, "Billing: payment answered")); // charge 37, once an opening
		Assert.Equal(1000, PlayerData.Coin); // the totals are only shown
	}
}
