using System;
using System.IO;
using UnityEngine;
using Xunit;

// Daily rewards and sign-in, the lottery wheel and the role slot machine, red packets and red
// envelopes, card flip, the prize board, Christmas gifts, the rank reward claim, gift offers, the
// monthly card and the tap-chest bonus.
public class RewardsTests : GameTest
{
	static void Run(string command) => Commands.Run(command, TextWriter.Null);

	static string Decoded(string key) => MD5Code.Decode(PlayerPrefs.GetString(key));

	// What the game logs (the phone's calls among it) while the action runs.
	static string Log(Action action)
	{
		var old = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try { action(); }
		finally { Console.SetOut(old); }
		return log.ToString();
	}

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
	public void AfterSevenDaysTheSignInRepeatsTheEighthRow()
	{
		PlayerPrefs.SetInt("SignCount", 7);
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
		Assert.Equal(2, Count(Commands.Screen("RedPacketUI"), "RedPacketItem(Clone)/lab")); // two rewards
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
		UIManager.self.RedPacketUI.GetComponent<RedPacketUI>().OnButtonLeft(); // 100 coins, none left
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
		string log = Log(() => { Run("click CardUIPanel/card1 OnClickCard"); EngineHost.RunSeconds(2); });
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
		Run("click CardUIPanel CollectionAll"); // 20 diamonds: too few
		Assert.True(UIManager.self.lackCoinDiamond.gameObject.activeSelf);
		Assert.Equal(20, PlayerData.Diamond);

		PlayerData.self.AddDiamond(100);
		int before = PlayerData.Diamond;
		Run("click CardUIPanel CollectionAll");
		Assert.True(PlayerData.Diamond >= before - 60); // 60 paid; diamond cards add back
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
}
