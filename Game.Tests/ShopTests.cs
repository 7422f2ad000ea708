using System;
using System.IO;
using UnityEngine;
using Xunit;

// Shop, payment, platform SDKs, award strings, logs and mail: each job from the
// start, as the player and the phone reach it.
public class ShopTests : GameTest
{

	static AldeniaSDK Sdk => PlatformSDKManager.instance.aldeniaSdk;

	static bool Shown(GameObject panel) => panel.activeInHierarchy;

	[Fact]
	public void CoinShopOpensFromTheMenuWithItsGridOfCharges()
	{
		Boot();
		Run("click BuyCoinPanel BuyCoin");
		string screen = Commands.Screen("CoinShopUI");
		Assert.Contains("good2/title: \"超值礼包\"", screen);
		Assert.Contains("good2/price: \"5 元\"", screen);
		Assert.Contains("titleLabel: \"钻石商店\"", screen);
	}

	[Fact]
	public void ARealMoneyChargeGoesToTheBillingWhichAnswersUnpaid()
	{
		Boot();
		Run("click BuyCoinPanel BuyCoin");
		string log = Log(() => { Run("click good3 onClick"); Run("wait 0.2"); });
		Assert.Contains("PaymentJoy::doCharge(15)", log);
		Assert.Contains("not paid", log);
		// The billing's answer cannot be typed in as the phone's.
		Assert.Contains("handleResult is the billing's answer", Log(() => Run("send SDKLinkUI handleResult 1")));
		Assert.Equal(20, PlayerData.Diamond);
		Assert.Equal(0, PlayerPrefs.GetInt("PayByIdOnce_15", 0));
		// The payment is over: the next one reaches the billing again.
		Assert.False(PaymentManagerDemo.instance.isPaying);
		Assert.Contains("doCharge(17)", Log(() => Run("click good4 onClick")));
	}

	[Fact]
	public void APaidChargeGrantsItsAwardAndCountsThePrice()
	{
		Boot();
		Billing.AnswerPaid = true;
		EngineHost.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Run("click BuyCoinPanel BuyCoin");
		string log = Log(() => { Run("click good3 onClick"); Run("wait 0.2"); });
		Assert.Contains("LogAPI::setChargeId(15)", log);
		Assert.Equal(40, PlayerData.Diamond);
		Assert.Equal(2, PlayerPrefs.GetInt("totalPay"));
		Assert.Equal(1, PlayerPrefs.GetInt("PayByIdOnce_15"));
		Assert.NotNull(SDKLinkUIManager.instance.GetComponentInChildren<AlertPictItem>());
	}

	[Fact]
	public void TheAngelPackIsSoldOnlyOnce()
	{
		Boot();
		Billing.AnswerPaid = true;
		Run("click BuyCoinPanel BuyCoin");
		Run("click good1 onClick");
		Run("wait 0.2");
		Assert.True(RoleManager.self.IsRoleUnlock(5));
		Assert.Equal(1888, PlayerData.Coin);
		string log = Log(() => Run("click good1 onClick"));
		Assert.DoesNotContain("doCharge", log);
		Assert.Contains("\"已购买\"", Commands.Screen("SDKLinkUI"));
	}

	[Fact]
	public void APropPricedInCoinsIsPaidInCoins()
	{
		Boot();
		PlayerData.self.AddCoin(1000);
		Run("click BuyCoinPanel BuyCoin");
		Run("click CoinShopUI OnPropBtnClick");
		Assert.Contains("titleLabel: \"道具商店\"", Commands.Screen("CoinShopUI"));
		Run("click CoinShopUI BuyHelmet");
		Assert.Equal(500, PlayerData.Coin);
		Assert.Equal(1, PropManager.HelmetNum);
		Assert.Contains("helmetNum: \"已有:1\"", Commands.Screen("CoinShopUI"));
	}

	[Fact]
	public void ThePhoneGrantsAnItemThatThePropShopThenShows()
	{
		Boot();
		Run("send SDKLinkUI AddItem 1_2");
		Run("click MainUI OnPlayNew");
		Assert.Contains("helmetNum: \"已有:2\"", Commands.Screen("PropUI"));
	}

	[Fact]
	public void ThePropShopSendsAPlayerShortOfCoinsToTheDiamondShop()
	{
		Boot();
		PlayerData.self.openPropShop();
		Run("wait 0.1");
		Assert.Contains("flyPrice: \"2000\"", Commands.Screen("PropUI"));
		Run("click PropUI BuyHelmet");
		Assert.Equal(1000, PlayerData.Coin);
		Assert.Equal(0, PropManager.HelmetNum);
		Assert.True(Shown(UIManager.self.CoinShopUI));
		Assert.Contains("titleLabel: \"钻石商店\"", Commands.Screen("CoinShopUI"));
	}

	[Fact]
	public void TheRolePricePromptSellsARoleForCoins()
	{
		Boot();
		PlayerData.self.AddCoin(19000);
		PaymentManagerDemo.instance.ShowBuyTip(1);
		Assert.Contains("\"20000金币\"", Commands.Screen("paymentTipUI"));
		Run("click paymentTipUI OnSure");
		Assert.True(RoleManager.self.IsRoleUnlock(1));
		Assert.Equal(0, PlayerData.Coin);
		Assert.False(Shown(UIManager.self.paymentTipUI.gameObject));
	}

	[Fact]
	public void TooFewDiamondsPromptsForARealMoneyCharge()
	{
		Boot();
		PaymentManagerDemo.instance.ShowBuyTip(4);
		Run("click paymentTipUI OnSure");
		Assert.True(Shown(UIManager.self.lackCoinDiamond.gameObject));
		Assert.Contains("钻石不足, 花费10元即可获得解锁角色功夫熊大", Commands.Screen("lackCoinDiamond"));
		string log = Log(() => { Run("click lackCoinDiamond OnSure"); Run("wait 0.2"); });
		Assert.Contains("doCharge(605)", log);
		Assert.False(RoleManager.self.IsRoleUnlock(4));
		Assert.Equal(20, PlayerData.Diamond);
	}

	[Fact]
	public void ARolePricedInMelonsOrPeachesTakesTheFruitElsePromptsForIt()
	{
		Boot();
		foreach (int role in new[] { 1, 3 }) // 50 melons, 80 peaches (the role config's)
		{
			PaymentManagerDemo.instance.ShowBuyTip(role);
			Run("click paymentTipUI OnSure");
			Assert.Contains(role == 1 ? "西瓜不足" : "桃子不足", Commands.Screen("lackCoinDiamond"));
			Run("click lackCoinDiamond OnClose");
		}
		Run("send SDKLinkUI AddItem 19_60," + string.Join(",", System.Linq.Enumerable.Repeat("20_1", 80)));
		PaymentManagerDemo.instance.ShowBuyTip(1);
		Run("click paymentTipUI OnSure");
		PaymentManagerDemo.instance.ShowBuyTip(3);
		Run("click paymentTipUI OnSure");
		Assert.True(RoleManager.self.IsRoleUnlock(1) && RoleManager.self.IsRoleUnlock(3));
		Assert.Equal(10, PlayerData.Melon);
		Assert.Equal(0, PlayerData.Peach);
		Assert.Equal(1000, PlayerData.Coin);
	}

	[Fact]
	public void TheServerCanAskForAPaymentConfirmWhichCancelsOrPays()
	{
		Boot();
		Sdk.onGotPackageListData("{\"status\":\"1\",\"param\":{\"confirm\":\"1\"},\"charge\":[]}");
		Run("wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("local_isPayConfirm"));
		PlayerData.self.openPropShop();
		Run("wait 0.1");
		Assert.DoesNotContain("doCharge", Log(() => Run("click PropUI BuyParkage")));
		Assert.True(Shown(UIManager.self.paymentConfirm.gameObject));
		Assert.Contains("花费5元即可获得道具礼包，是否确定购买？", Commands.Screen("paymentConfirm"));
		Run("click paymentConfirm OnClose");
		Assert.False(PaymentManagerDemo.instance.isPaying);
		Run("click PropUI BuyParkage");
		string log = Log(() => { Run("click paymentConfirm OnSure"); Run("wait 0.2"); });
		Assert.Contains("doCharge(22)", log);
		Assert.Contains("not paid", log);
		Assert.Equal(0, PropManager.HelmetNum);
	}

	[Fact]
	public void ServerSwitchesAreKeptForTheNextStart()
	{
		Boot();
		Sdk.onGotPackageListData("{\"status\":\"1\",\"param\":{\"confirm\":\"1\",\"isPk\":\"1\",\"version\":\"3\",\"petHatchCost\":\"40\"},\"charge\":[]}");
		Run("quit");
		EngineHost.Reset();
		EngineHost.ReloadPrefs();
		Boot();
		Assert.True(Sdk.isPayConfirm);
		Assert.True(Sdk.isOpenPk);
		Assert.Equal(3, Sdk.version);
		Assert.Equal(40, Sdk.speedUpDiamondPerHour);
	}

	[Fact]
	public void ThePlatformHubPicksThePlainChannelAndTakesTheNativeGrants()
	{
		string log = Log(() => Boot());
		Assert.Equal(typeof(BaseSDK), PlatformSDKManager.instance.channelSDK.GetType());
		Assert.Contains("SdkAPI::initAPIT", log);
		Assert.Contains("SdkAPI::getPacksListT(onGotPackageListData)", log);
		Assert.Contains("SdkAPI::getAdPage()", log);
		Assert.True(Shown(UIManager.self.MainUI));
		// The Java side's messages to the SDK object, as UnitySendMessage delivers them.
		var hub = GameObject.Find("SDKLinkUI");
		hub.SendMessage("AddCoin", "500");
		hub.SendMessage("AddDidmond", "30");
		ItemDropMgr.SetTicket(5, 3);
		hub.SendMessage("AddCoinAndCostTicket", "5_200");
		Assert.Equal(1700, PlayerData.Coin);
		Assert.Equal(50, PlayerData.Diamond);
		Assert.Equal(0, ItemDropMgr.GetTicket(5));
	}

	[Fact]
	public void TheEndOfARunIsLoggedToThePhone()
	{
		Boot();
		// As the results screen reports a run (ScoreBoard.OnEnable): offline, the log and the score are dropped.
		string log = Log(() => PlatformSDKManager.instance.onGameOver(1200, 300, 1, "1_0_0", 10, 50));
		Assert.DoesNotContain("setDeathScore", log);
		Assert.DoesNotContain("uploadRankDataT", log);
	}

	[Fact]
	public void TheActivityPopupOpensOverTheBareMenuAndLeadsToItsPage()
	{
		Boot();
		Run("click sevenDayRewardUI OnClose");
		Run("send SDKLinkUI onGotActivityData {\"status\":\"1\",\"data\":\"0\"}"); // no activity: nothing shows
		Run("send SDKLinkUI onGotActivityData {\"status\":\"1\",\"data\":[]}");
		Assert.False(Shown(SDKLinkUIManager.instance.activityPanel.gameObject));
		Sdk.onGotActivityData("{\"status\":\"1\",\"data\":{\"type\":\"2\",\"image\":\"http://act.example/a.png\",\"value\":\"\"}}");
		Run("wait 0.2");
		var panel = SDKLinkUIManager.instance.activityPanel;
		Assert.True(Shown(panel.gameObject));
		Run("click ActivityPanel onImageClick");
		Run("wait 0.1");
		Assert.True(panel == null);
		// Type 2 is the exchange page, which needs the network.
		Assert.True(Shown(UIManager.self.internetTipUI.gameObject));
	}

	[Fact]
	public void ACdKeyIsSentFromTheTreasureBoxAndItsReplyGrantsThePackage()
	{
		Boot();
		EngineHost.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		Run("click MainUI onGameCenterClick");
		Run("click gameCenterUI/Button_3");
		Assert.True(Shown(UIManager.self.inputUI.gameObject));
		Assert.DoesNotContain("getCDKeyT", Log(() => Run("click inputUI onGetClick"))); // nothing typed
		Run("type inputUI ABCD1234");
		string log = Log(() => Run("click inputUI onGetClick"));
		Assert.Contains("SdkAPI::getCDKeyT(ABCD1234, onGotCDKeyData)", log);
		Sdk.onGotCDKeyData("{\"status\":\"1\",\"data\":[\"2_300\",\"3_5\",\"1_1_2\"]}");
		Assert.Equal(1300, PlayerData.Coin);
		Assert.Equal(25, PlayerData.Diamond);
		Assert.Equal(2, PropManager.HelmetNum);
		Assert.Equal("1", MD5Code.Decode(PlayerPrefs.GetString("gamePackage_")));
		Assert.Contains("恭喜你获得金币x300", Commands.Screen("SDKLinkUI"));
	}

	[Fact]
	public void TheTreasureBoxOpensItsPanelsAndItsWebPagesNeedTheNetwork()
	{
		Boot();
		Run("click MainUI onGameCenterClick");
		Assert.True(Shown(UIManager.self.gameCenterUI.gameObject));
		Assert.True(Shown(UIManager.self.gameCenterUI.buttons[6]));
		Run("click gameCenterUI/Button_6");
		Assert.True(Shown(UIManager.self.PuzzleUI));
		Run("click gameCenterUI/Button_5");
		Assert.True(Shown(UIManager.self.internetTipUI.gameObject));
		EngineHost.InternetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
		string log = Log(() => Run("click gameCenterUI/Button_5"));
		Assert.Contains("SdkAPI::setPlayerTotalPrice(0)", log);
		Assert.Contains("SdkAPI::showWebPage(reward)", log);
		Assert.Contains("SdkAPI::myGoodsT", log);
		// The rank list: the rank panel, and the server asked for its rows.
		log = Log(() => Run("click gameCenterUI/Button_2"));
		Assert.True(Shown(UIManager.self.RankPanelUI));
		Assert.Contains("SdkAPI::getAddRankT", log);
	}

	[Fact]
	public void CustomerServiceOpensTheSupportPage()
	{
		Boot();
		Run("click MainUI onKefuClick");
		Assert.True(Shown(UIManager.self.CustomerServicePanelUI));
		Assert.Contains("SdkAPI::showKefu()", Log(() => Run("click CustomerServicePanelUI OnClickComplaint")));
		Run("click CustomerServicePanelUI OnClose");
		Assert.False(Shown(UIManager.self.CustomerServicePanelUI));
	}

	[Fact]
	public void TheServerGrantsAndTakesItemsAndChecksExchanges()
	{
		Boot();
		ItemDropMgr.SetTicket(5, 4);
		// The Java side's calls into the game (UnitySendMessage to AldeniaSDK).
		string log = Log(() => Sdk.addUserItem("2_100,3_5,1_2_3,10_4"));
		Assert.Equal(1100, PlayerData.Coin);
		Assert.Equal(25, PlayerData.Diamond);
		Assert.Equal(1 + 3, PropManager.MagnetNum);
		Assert.Contains("SdkAPI::showToastT(恭喜你获得金币x100", log);
		log = Log(() => Sdk.reduceUserItems("1_300,2_3"));
		Assert.Equal(800, PlayerData.Coin);
		Assert.Equal(1, ItemDropMgr.GetTicket(5));
		Assert.Contains("SdkAPI::myGoodsT", log);
		// An exchange for a role the player lacks may go on; one for a role owned may not.
		Assert.Contains("checkExchange({\"data\":[\"4_3\"]}, True)", Log(() => Sdk.checkExchange("{\"data\":[\"4_3\"]}")));
		Assert.Contains("checkExchange({\"data\":[\"4_0\"]}, False)", Log(() => Sdk.checkExchange("{\"data\":[\"4_0\"]}")));
	}

	[Fact]
	public void AServerRewardStringGrantsOrWarnsWhenRefused()
	{
		Boot();
		Sdk.giveUserReward("{\"status\":\"1\",\"data\":[\"2_500\",\"9_3\",\"4_2\"]}");
		Assert.Equal(1500, PlayerData.Coin);
		Assert.True(RoleManager.self.IsRoleUnlock(2));
		Assert.Contains("恭喜你获得了苹果x3", Commands.Screen("SDKLinkUI"));
		Sdk.giveUserReward("{\"status\":\"0\",\"data\":[\"2_500\"]}");
		Assert.Equal(1500, PlayerData.Coin);
		Assert.Contains("\"无效的操作！\"", Commands.Screen("SDKLinkUI"));
	}

	[Fact]
	public void APushedDiscountIsGrantedOnlyWithAPaidCharge()
	{
		Boot();
		string log = Log(() => { Sdk.discount("{\"chargeId\":\"15\",\"data\":\"2_100\"}"); Run("wait 0.2"); });
		Assert.Contains("doCharge(15)", log);
		Assert.Equal("", Sdk.discountStr);
		Assert.Equal(1000, PlayerData.Coin);
		Billing.AnswerPaid = true;
		Sdk.discount("{\"chargeId\":\"15\",\"data\":\"2_100\"}");
		Run("wait 0.2");
		Assert.Equal(1100, PlayerData.Coin);
		Assert.Equal(40, PlayerData.Diamond);
		Assert.Equal("", Sdk.discountStr);
	}

	[Fact]
	public void EscapeOnTheBareMenuAsksThePhoneToExit()
	{
		Boot();
		Run("click sevenDayRewardUI OnClose");
		Assert.Contains("PaymentJoy::exitGame", Log(() => Run("key Escape")));
	}

	[Fact]
	public void TheIosShopSellsPropsForCoinsAndCannotReachTheAppStoreHere()
	{
		Boot();
		UIManager.self.ShowPanel(UIManager.self.IOSPropUI, true);
		PlayerData.self.AddCoin(1000);
		Run("click IOSPropUI BuyStartFly");
		Assert.Equal(0, PlayerData.Coin);
		Assert.Equal(2, PropManager.StartFlyerNum);
		Run("click IOSPropUI BuyHelmet");
		Assert.True(Shown(UIManager.self.CoinShopUI));
		UIManager.self.ShowPanel(UIManager.self.IOSCoinShopConfirmUI, true);
		Run("click IOSCoinShopConfirmUI OnSure");
		Assert.True(Shown(UIManager.self.IOSCoinShopUI));
		Run("click IOSCoinShopUI/1");
		Run("wait 0.2");
		Assert.Equal(20, PlayerData.Diamond);
		Assert.True(Shown(UIManager.self.shotLoadingUI.gameObject));
	}

	[Fact]
	public void TheHelmetOfferSellsHelmetsForDiamonds()
	{
		StartRun(); // the offer comes in a run: play goes on after the purchase
		var panel = Commands.Find("PanelAnchor/BuyHelmetUI");
		UIManager.self.ShowPanel(panel, true);
		Run("click BuyHelmetUI OnBuy5");
		Assert.Equal(0, PropManager.HelmetNum);
		Assert.True(Shown(panel));
		Run("click BuyHelmetUI OnBuy1");
		Assert.Equal(0, PlayerData.Diamond);
		Assert.Equal(1, PropManager.HelmetNum);
		Assert.False(Shown(panel));
		Assert.Equal(GameState.GAME_PLAYING, Master.gameState);
	}

	[Fact]
	public void TheExchangeBannerTurnsEveryThreeSeconds()
	{
		Boot();
		SDKLinkUIManager.instance.showExchangeBanner(1, 1);
		var banner = SDKLinkUIManager.instance.exchangeBannerPanel;
		Assert.True(Shown(banner.gameObject));
		Assert.Equal(Color.green, banner.points[0].color);
		Run("wait 3.1");
		Assert.Equal(Color.green, banner.points[1].color);
		Run("click ExchangeBannerPanel onCloseClick");
		Assert.False(Shown(banner.gameObject));
	}

	[Fact]
	public void TheRechargeActivityPageShowsTheAccountAndTheServersOffer()
	{
		Boot();
		UIManager.self.ShowPanel(UIManager.self.activityDesUI.gameObject, true);
		Assert.Contains("gameIdLabel: \"游戏ID:", Commands.Screen("activityDesUI"));
		Assert.False(Shown(UIManager.self.activityDesUI.goBtn));
		Sdk.onGotRechargeInfo("{\"status\":\"1\",\"data\":{\"des\":\"x\",\"isshow\":\"1\",\"uid\":\"777\"}}");
		Assert.Contains("gameIdLabel: \"游戏ID:777\"", Commands.Screen("activityDesUI"));
		Assert.True(Shown(UIManager.self.activityDesUI.goBtn));
		Assert.Contains("SdkAPI::showWebPage(reward)", Log(() => Run("click activityDesUI onGoClick")));
	}

	[Fact]
	public void PagesShownAreReportedToThePhoneAndCounted()
	{
		Boot();
		// The shop's prefab carries its page id (LogPage), as the panels' prefabs do.
		var page = UIManager.self.CoinShopUI.AddComponent<LogPage>();
		page.pageId = 7;
		string log = Log(() => { Run("click BuyCoinPanel BuyCoin"); Run("wait 0.2"); });
		Assert.Contains("PaymentJoy::setMapid(7)", log);
		log = Log(() => { Run("click CoinShopUI OnClose"); Run("wait 0.2"); });
		Assert.Contains("PaymentJoy::setMapid(0)", log);
		Assert.Contains("LogAPI::setPageRemark(7_1)", Log(() => GameObject.Find("LogPageManager").SendMessage("Flush")));
	}

	[Fact]
	public void TheMailboxKeepsMessagesAcrossStartsAndReadingOneGrantsItsAward()
	{
		Boot();
		MessageManager.self.addNewMessage(new MessageVO { content = "比赛奖励", award = "2_200,1_1_1" });
		Run("quit");
		EngineHost.Reset();
		EngineHost.ReloadPrefs();
		Boot();
		Assert.Equal(1, MessageManager.self.GetUnReadedCount());
		MessageManager.self.readMassage(0);
		Assert.Equal(1200, PlayerData.Coin);
		Assert.Equal(1, PropManager.HelmetNum);
		Assert.Empty(MessageManager.self.messages);
		Assert.Contains("恭喜你获得金币x200", Commands.Screen("SDKLinkUI"));
	}

	[Fact]
	public void AVipChargeRaisesTheVipLevelOnlyWhenPaidAndOnlyOnce()
	{
		Boot();
		bool? answer = null;
		PaymentManagerDemo.instance.purchaseVIP(ok => answer = ok, 1);
		Run("wait 0.2");
		Assert.Equal(0, VipManager.instance.getVipLevel());
		Assert.Null(answer);
		Billing.AnswerPaid = true;
		PaymentManagerDemo.instance.purchaseVIP(ok => answer = ok, 1);
		Run("wait 0.2");
		Assert.Equal(1, VipManager.instance.getVipLevel());
		Assert.True(answer);
		Assert.DoesNotContain("doCharge", Log(() => PaymentManagerDemo.instance.purchaseVIP(ok => answer = ok, 1)));
		Assert.Contains("\"您已是黄金Vip\"", Commands.Screen("SDKLinkUI"));
	}
}
