using System;
using System.IO;
using UnityEngine;
using Xunit;

// The main menu, its navigation and settings, the run's HUD, pause and start perks, props, drop
// boxes and the UI framework (tips, alerts, input and loading dialogs, back key, pop-up queue).
public class MenuTests : GameTest
{
	static void Click(string command) => Commands.Run("click " + command, TextWriter.Null);

	// A player who has done the guide run: the start plays the whole game.
	static void BootAfterGuide()
	{
		PlayerPrefs.SetInt("isGuide", 1);
		Boot();
	}

	// A run as the player starts it: the role screen, then play; the house scene and the intro
	// run take about 9.7 s before the run screen shows.
	static void StartRun(bool flight = false)
	{
		Click("MainUI OnMainPlay");
		PropManager.self.isFlyAuto = flight;	// the start piece's automatic flight on a held start flyer
		Click("MainUI OnPlay");
		EngineHost.RunSeconds(10);
	}

	static float Distance => BearUIManager.getInstance().mInf.GetGameDistance();

	static bool Shown(GameObject panel) => panel.activeInHierarchy;


	[Fact]
	public void EachMenuButtonOpensItsPanel()
	{
		Boot();
		var ui = UIManager.self;
		var buttons = new (string handler, GameObject panel)[]
		{
			("OnPet", ui.NewPetUI), ("OnVip", ui.VIPShowPanel),
			("OnPuzzle", ui.PuzzleUI), ("onCompetitionClick", ui.competitionUI), ("onFIFAClick", ui.FIFAUI),
			("onKefuClick", ui.CustomerServicePanelUI), ("OnAbout", ui.aboutUI.gameObject), ("OnHelp", ui.helpUI.gameObject),
			("OnChristmasGiftButtonClick", ui.ChristmasGiftPushPanel), ("onGameCenterClick", ui.gameCenterUI.gameObject),
			("onHuaweiClick", ui.inputUI.gameObject), ("OnLottery", ui.LotteryUI),
		};
		foreach (var (handler, panel) in buttons)
		{
			Assert.False(Shown(panel), handler);
			Click("MainUI " + handler);
			Assert.True(Shown(panel), handler);
		}
		// The others open above the menu; the lottery replaces it.
		Assert.False(Shown(ui.MainUI));
	}

	[Fact]
	public void ButtonsThatNeedTheGuideDoneOrTheServerOnlyShowATip()
	{
		Boot();	// a first start: the guide run is still to come, and there is no network
		Click("MainUI OnChallengeClick");
		Click("MainUI OnEverydayTaskUIOpen");
		Assert.False(Shown(UIManager.self.joinChallengeUI));
		Assert.False(Shown(UIManager.self.EverydayTaskPanelUI));
		string alerts = Commands.Screen("SDKLinkUI");
		Assert.Contains("请先完成一局无尽模式！", alerts);
		Assert.Contains("请联网重新登录游戏", alerts);
		EngineHost.RunSeconds(8);	// each alert fades out and goes
		Assert.Equal("", Commands.Screen("SDKLinkUI"));
	}

	[Fact]
	public void SettingsPanelTogglesAndMuteSwitchesTheMusic()
	{
		Boot();
		var menu = MainUI.self;
		Assert.False(PlayerData.self.isMusic);	// the phone's setting: off
		Click("MainUI OnSetBtn");
		Assert.True(menu.setPanel.activeSelf);
		Click("MainUI OnMute");
		Assert.True(PlayerData.self.isMusic);
		Assert.Equal("201406211947", menu.musicSprite.spriteName);
		Assert.Equal(1f, MusicManager.self.audio.volume);
		Click("MainUI OnMute");
		Assert.Equal("201406211949", menu.musicSprite.spriteName);
		Assert.Equal(0f, MusicManager.self.audio.volume);
		Click("MainUI OnSetBtn");
		Assert.False(menu.setPanel.activeSelf);
	}

	[Fact]
	public void BackKeyClosesTheTopPanelAndOnTheBareMenuAsksToExit()
	{
		Boot();
		var ui = UIManager.self;
		Click("MainUI OnAbout");
		string log = Log(() => Run("key Escape"));
		Assert.False(Shown(ui.aboutUI.gameObject));
		Assert.True(Shown(ui.sevenDayRewardUI.gameObject));
		Assert.DoesNotContain("exitGame", log);
		Run("key Escape");
		Assert.False(Shown(ui.sevenDayRewardUI.gameObject));
		log = Log(() => Run("key Escape"));
		Assert.Contains("PaymentJoy::exitGame", log);	// the phone's exit dialog
		Assert.True(Shown(ui.MainUI));
	}

	[Fact]
	public void PopUpsWaitForTheBareMenuAndShowOneAtATime()
	{
		Boot();
		var ui = UIManager.self;
		int first = 0, second = 0;
		ui.addPopWindow(() => first++);
		ui.addPopWindow(() => second++);
		ui.showPopWindows();
		Assert.Equal(0, first);	// the daily reward is still on top
		Click("sevenDayRewardUI OnSure");
		Assert.Equal(1, first);
		Assert.Equal(0, second);
		ui.showPopWindows();
		Assert.Equal(1, second);
	}

	[Fact]
	public void LeavingAPaidCompetitionAsksFirst()
	{
		Boot();
		var sdk = PlatformSDKManager.instance.aldeniaSdk;
		sdk.isjoinComptition = true;	// joined a contest whose fee was coins
		sdk.competitionCondistion = "2_100";
		Click("MainUI OnShopBackBtn");
		var tip = UIManager.self.showTipUI;
		Assert.True(Shown(tip.gameObject));
		Assert.Contains("报名费将不会返还", tip.tipLabel.text);
		Assert.True(tip.CloseButtonGO.activeSelf);
		Assert.True(sdk.isjoinComptition);
		Click("showTipUI OnClose");	// leave anyway
		Assert.False(Shown(tip.gameObject));
		Assert.False(sdk.isjoinComptition);
		Assert.True(MainUI.self.mainGroup.activeSelf);
	}

	[Fact]
	public void InputDialogSendsTheCodeThenWaitsAndGivesUpAfterTenSeconds()
	{
		Boot();
		var ui = UIManager.self;
		Click("MainUI onHuaweiClick");
		Click("inputUI onGetClick");	// nothing typed: stays open
		Assert.True(Shown(ui.inputUI.gameObject));
		Run("type inputUI ABCD");
		Click("inputUI onGetClick");
		Assert.False(Shown(ui.inputUI.gameObject));
		Assert.True(Shown(ui.internetTipUI.gameObject));	// no network: the code is not sent
		Assert.True(Shown(ui.shotLoadingUI.gameObject));
		EngineHost.RunSeconds(10.1f);
		Assert.False(Shown(ui.shotLoadingUI.gameObject));
		Assert.Contains("网络不给力，请检查网络！", Commands.Screen("SDKLinkUI"));
		Click("internetTipUI OnClose");
		Assert.False(Shown(ui.internetTipUI.gameObject));
	}

	[Fact]
	public void OpeningADropBoxGivesCoinsAndTheFirstCard()
	{
		Boot();
		int coins = PlayerData.Coin;
		UIManager.self.ShowPanel(UIManager.self.DropBoxUI);	// the chest screen
		Click("DropBoxUI OpenBox");
		Assert.InRange(PlayerData.Coin - coins, 50, 99);	// one box: 50..99 coins
		int cards = 0;
		for (int type = 0; type < 4; type++)
			for (int i = 0; i < 4; i++) cards += ItemDropMgr.GetCard(type, i);
		Assert.Equal(1, cards);	// no card yet: one is certain
	}

	[Fact]
	public void PlayStartsARunAndTheHudShowsIt()
	{
		BootAfterGuide();
		var ui = UIManager.self;
		Click("MainUI OnMainPlay");
		Assert.True(Shown(ui.RoleUI));
		Click("MainUI OnPlay");
		Assert.False(Shown(ui.MainUI));
		Assert.False(Shown(ui.RoleUI));
		Assert.Equal(1, PlayerPrefs.GetInt("playtime"));
		EngineHost.RunSeconds(10);
		Assert.False(Shown(ui.House));
		Assert.True(Shown(ui.GameRunUI));
		Assert.Equal(GameState.Running, Master.gameState);
		EngineHost.RunSeconds(1);
		var hud = GameRunUI.self;
		int shown = int.Parse(hud.score.text);
		Assert.InRange(shown, 1, BearUIManager.getInstance().mInf.GetGameScore());
		Assert.Equal("1", hud.magnetNum.text);	// a new player holds one magnet
		Assert.Equal(BearUIManager.getInstance().mInf.GetLife() / 5f, hud.hearts.fillAmount);
	}

	[Fact]
	public void APlayerWhoNeverSawTheRoleScreenStartsARunFromThePropShop()
	{
		Boot();	// a new player: the guide run, with its shoe pickup
		Click("MainUI OnPlayNew");
		Click("PropUI StartGame");
		Click("commonShowTipUI OnClose");	// no relay hero: play on
		Assert.Contains("onGotShoes", Log(() => EngineHost.RunSeconds(40)));
		Assert.StartsWith("Road_1_", MapManager.self.curMap.name);	// past the guide, on the theme's roads
		Assert.True(Shown(UIManager.self.GameRunUI));
		Assert.Equal(GameState.Running, Master.gameState);
		Assert.Equal(RoleManager.self.roleId, MainUI.self.preGameRoleID);
	}

	[Fact]
	public void HudPropButtonsUseAPropOrOpenThePropShop()
	{
		BootAfterGuide();
		StartRun();
		var hud = GameRunUI.self;
		Click("GameRunUI UseMagnet");
		Assert.True(PropManager.self.isMagnet);
		Assert.Equal("0", hud.magnetNum.text);
		Assert.Equal(0, PropManager.MagnetNum);	// saved
		Assert.True(hud.propProgress.activeSelf);
		PropManager.PlaytimeDoubleCoinNum = 1;	// bought
		Click("GameRunUI UseDoubleCoin");
		Assert.True(PropManager.self.isPlaytimeDoubleCoin);
		Assert.Equal("0", hud.doubleCoinNum.text);
		Click("GameRunUI UseSafeHelmet");	// none held
		Assert.False(PropManager.self.isHelmet);
		Assert.True(Shown(UIManager.self.PropUI));
		Assert.Equal(GameState.ShopState, Master.gameState);
		Assert.Equal(GameState.Running, Master.preGameState);
	}

	[Fact]
	public void PauseHoldsTheRunUntilResumed()
	{
		BootAfterGuide();
		StartRun();
		EngineHost.RunSeconds(3);	// the start panel closes (no pause while it shows)
		var ui = UIManager.self;
		Click("GameRunUI OnPause");
		Assert.True(Shown(ui.PauseUI));
		Assert.False(Shown(ui.GameRunUI));
		float distance = Distance;
		EngineHost.RunSeconds(1);
		Assert.Equal(distance, Distance);
		Assert.Equal(Mathf.FloorToInt(distance) + "M", ui.PauseUI.GetComponent<PauseUI>().distance.text);
		Click("PauseUI OnResume");
		Assert.True(Shown(ui.GameRunUI));
		Assert.Equal(GameState.Running, Master.gameState);
		EngineHost.RunSeconds(1);
		Assert.True(Distance > distance);
	}

	[Fact]
	public void PauseMenuGoesBackToTheHouseAndTheNextRunStarts()
	{
		BootAfterGuide();
		StartRun();
		EngineHost.RunSeconds(3);	// the start panel closes (no pause while it shows)
		var ui = UIManager.self;
		Click("GameRunUI OnPause");
		Click("PauseUI OnMenu");
		Assert.False(Shown(ui.PauseUI));
		Assert.False(Shown(ui.GameRunUI));
		Assert.True(Shown(ui.MainUI));
		Assert.True(Shown(ui.House));
		Assert.Equal(GameState.Prepare, Master.gameState);
		StartRun();	// and the next run
		Assert.True(Shown(ui.GameRunUI));
		Assert.Equal(2, PlayerPrefs.GetInt("playtime"));
	}

	[Fact]
	public void LeavingTheAppPausesARun()
	{
		BootAfterGuide();
		StartRun();
		EngineHost.RunSeconds(3);	// the start panel closes (no pause while it shows)
		EngineHost.Broadcast("OnApplicationPause", true);
		Assert.True(Shown(UIManager.self.PauseUI));
		Assert.Equal(GameState.Pause, Master.gameState);
	}

	[Fact]
	public void TheGuideRunCannotBePaused()
	{
		Boot();
		StartRun();
		Click("GameRunUI OnPause");
		EngineHost.Broadcast("OnApplicationPause", true);
		Assert.False(Shown(UIManager.self.PauseUI));
		Assert.True(Shown(UIManager.self.GameRunUI));
	}

	[Fact]
	public void StartPanelSpendsTheHeldStartFlyerElseOffersTheShop()
	{
		BootAfterGuide();
		Assert.Equal(1, PropManager.StartFlyerNum);	// a new player holds one
		StartRun(flight: true);	// the start piece's "show start panel" action, right after the intro
		var panel = UIManager.self.StartGameUI;
		Assert.True(Shown(panel));
		Assert.Equal(0, PropManager.StartFlyerNum);	// flown at once (fly automatically is on)
		Assert.Equal(GameMode.Fly, Master.gameMode);
		Assert.False(panel.GetComponent<StartGameUI>().flyButton.activeSelf);
		EngineHost.RunSeconds(3.1f);
		Assert.False(Shown(panel));
		Click("GameRunUI OnPause");
		Click("PauseUI OnMenu");
		StartRun(flight: true);	// the next run's start piece: none left to fly
		Assert.True(panel.GetComponent<StartGameUI>().flyButton.activeSelf);
		Click("StartGameUI OnFly");
		Assert.True(Shown(UIManager.self.PropUI));
		Assert.Equal(GameState.CHARGE, Master.gameState);
	}

	[Fact]
	public void GoldRankStartsEachRunWithAFreeFlightHelmetAndDoubleCoins()
	{
		PlayerPrefs.SetString("PlayerRankLevel", MD5Code.Encode("20"));	// honor rank Gold
		BootAfterGuide();
		StartRun();	// past the start piece's "show start panel" action
		Assert.False(Shown(UIManager.self.StartGameUI));
		Assert.Equal(1, PropManager.StartFlyerNum);	// the flight is free
		Assert.True(PropManager.self.isHelmet);
		Assert.True(PropManager.self.isFreeHamlet);
		Assert.True(PropManager.self.isPlaytimeDoubleCoin);
	}

	[Fact]
	public void ShopAndBackSwingTheHouseCamera()
	{
		Boot();
		var ui = UIManager.self;
		var camera = ui.UICamera.animation;
		Click("MainUI OnShop");
		Assert.True(Shown(ui.RoleUI));
		Assert.True(camera.IsPlaying("camera4"));
		Assert.True(MainUI.self.shopGroup.activeSelf);
		Assert.False(MainUI.self.mainGroup.activeSelf);
		Click("MainUI OnShopBackBtn");
		Assert.True(camera.IsPlaying("camera5"));
		Assert.False(Shown(ui.RoleUI));
		Assert.True(MainUI.self.mainGroup.activeSelf);
		// The house's own way back: camera1 backwards, then the menu, with the chosen role sitting.
		Click("UI Root (2D) ShopBackMain");
		Assert.False(Shown(ui.MainUI));
		Assert.True(camera.IsPlaying("camera1"));
		var roles = ui.House.transform.Find("Roles");
		Assert.True(roles.Find("1").animation.IsPlaying("Sit1"));
		Assert.False(roles.Find("2").gameObject.activeSelf);
		EngineHost.RunSeconds(1.1f);
		Assert.False(camera.isPlaying);
		Assert.True(Shown(ui.MainUI));
	}

	[Fact]
	public void MirrorWalksTheRolesInAndOutAndPicksOne()
	{
		Boot();
		Click("MainUI OnShop");
		Click("3DUIHouse HideXiongDa");	// the house hands over to the mirror
		var roles = UIManager.self.House.transform.Find("Roles");
		var picker = UIHouse.instance.selectRole;
		Assert.True(roles.Find("1").animation.IsPlaying("WalkIntoMirror"));
		Click("SelectRole OnNext");
		Assert.True(roles.Find("1").animation.IsPlaying("WalkOutMirror"));
		Click("SelectRole OnNext"); // a second tap during the walk-out
		EngineHost.RunSeconds(1.1f);
		Assert.False(roles.Find("1").gameObject.activeSelf);
		Assert.True(roles.Find("2").animation.IsPlaying("WalkIntoMirror"));
		Assert.Equal("76", picker.selectBtn.spriteName);
		Click("SelectRole OnSelect");
		Assert.Equal(2, RoleManager.self.roleId);
		Assert.Equal("77", picker.selectBtn.spriteName);
		Click("SelectRole OnPre");
		EngineHost.RunSeconds(1.1f);
		Assert.True(roles.Find("1").gameObject.activeSelf);
		Assert.False(roles.Find("2").gameObject.activeSelf);
		Click("SelectRole OnAttri");
		Assert.False(picker.buttons.activeSelf);
		Click("SelectRole CloseRoleInfo");
		Assert.True(picker.buttons.activeSelf);
	}

	[Fact]
	public void PropTimersRunOutWithTheirBar()
	{
		GameTest.StartRun(roads: new[] { 4, 11, 4, 11 });	// a titan's ride, no prop pickup to restart the timer
		EngineHost.RunSeconds(10);
		var props = PropManager.self;
		Click("GameRunUI UseMagnet");
		float time = props.GetPropTime();
		Assert.Equal(10f * (1 + RoleManager.self.GetCoinAdd()), time, 3);	// the role's lives lengthen it
		var bar = GameRunUI.self.propProgress.GetComponent<PropProgressUI>();
		Assert.Equal("201406191634", bar.icon.spriteName);	// the magnet's
		EngineHost.RunSeconds(time / 2);
		Assert.Equal(0.5f, bar.progress.fillAmount, 1);
		EngineHost.RunSeconds(time / 2 - 0.5f);
		Assert.True(props.isMagnet);
		EngineHost.RunSeconds(1);
		Assert.False(props.isMagnet);
		Assert.False(GameRunUI.self.propProgress.activeSelf);
	}

	[Fact]
	public void PropUseIsCappedPerRun()
	{
		BootAfterGuide();
		StartRun();
		var props = PropManager.self;
		PropManager.HelmetNum = 40;	// bought
		PlatformSDKManager.instance.aldeniaSdk.isjoinComptition = true;	// a contest run: 20 a run
		for (int i = 0; i < 20; i++) Assert.True(props.UseSafeHelmet());
		Assert.False(props.UseSafeHelmet());
		Assert.Contains("此道具每局限制使用20次", Commands.Screen("SDKLinkUI"));
		PlatformSDKManager.instance.aldeniaSdk.isjoinComptition = false;	// otherwise 30
		for (int i = 0; i < 10; i++) Assert.True(props.UseSafeHelmet());
		Assert.False(props.UseSafeHelmet());
		Assert.Contains("此道具每局限制使用30次", Commands.Screen("SDKLinkUI"));
		Assert.Equal(10, PropManager.HelmetNum);
	}

	[Fact]
	public void HudGivesThePetEggAtTheServersDistance()
	{
		BootAfterGuide();
		PlatformSDKManager.instance.aldeniaSdk.firstPackageDis = 30;	// the server's "petDistance"
		StartRun();
		var hud = GameRunUI.self;
		Assert.True(hud.petAward.activeSelf);
		Assert.Equal("还需[ff0000]" + (30 - Mathf.FloorToInt(Distance)) + "[-]米获得", hud.distance.text);
		EngineHost.RunSeconds(4);	// past 30 m
		Assert.Contains("宠物蛋x1", Commands.Screen("SDKLinkUI"));
		Assert.Equal("1", MD5Code.Decode(PlayerPrefs.GetString("IsCollected4")));
		Assert.Equal(ResurrectionAwardType.None, PlayerData.self.resuAwardType);
	}

	[Fact]
	public void ExitDialogQuitsTheGame()
	{
		Boot();
		UIManager.self.ShowPanel(UIManager.self.ExitUI);	// the exit dialog (a scene button opens it)
		Click("ExitUI OnClose");
		Assert.False(Shown(UIManager.self.ExitUI));
		Assert.False(EngineHost.HasQuit);
		UIManager.self.ShowPanel(UIManager.self.ExitUI);
		Click("ExitUI OnSure");
		Assert.True(EngineHost.HasQuit);
	}

	[Fact]
	public void ReturningPlayersGetOneGiftOfferOnlyWhenTheServerAllowsIt()
	{
		PlayerPrefs.SetInt("firstin", 1);	// not the first start
		Boot();
		var ui = UIManager.self;
		ui.ShowBounce();
		EngineHost.RunSeconds(1.1f);
		Assert.False(Shown(ui.roleGiftGroup) || Shown(ui.vipGiftGroup));	// the server's switch is off
		PlatformSDKManager.instance.aldeniaSdk.isShowBounce = true;
		ui.ShowBounce();
		EngineHost.RunSeconds(0.9f);
		Assert.False(Shown(ui.roleGiftGroup) || Shown(ui.vipGiftGroup));
		EngineHost.RunSeconds(0.2f);
		Assert.True(Shown(ui.roleGiftGroup) ^ Shown(ui.vipGiftGroup));
	}

	[Fact]
	public void PlayWithALockedRoleStartsNoRun()
	{
		BootAfterGuide();
		Click("MainUI OnMainPlay");
		Run("swipe left");	// the next role, not bought
		EngineHost.RunSeconds(1);
		Assert.False(RoleManager.self.IsRoleUnlock(RoleUI.self.curRoleId));
		Click("MainUI OnPlay");
		EngineHost.RunSeconds(10);
		Assert.True(Shown(UIManager.self.RoleUI));
		Assert.False(Shown(UIManager.self.GameRunUI));
		Assert.Equal(0, PlayerPrefs.GetInt("playtime"));
	}

	[Fact]
	public void PkRunShowsTheNextRivalAndTheScoreStillToGo()
	{
		BootAfterGuide();
		ChallengeManger.self.enterSignType = SignType.Full_Coin;	// signed up for the coin group PK
		PlatformSDKManager.instance.aldeniaSdk.onGetChallengeRankData("{\"status\":\"1\",\"data\":{\"time\":\"3600\",\"gid\":\"7\","
			+ "\"myrank\":{\"score\":\"0\",\"rank\":\"3\"},\"rank\":[{\"uid\":\"11\",\"nickname\":\"A\",\"score\":\"5000\",\"rank\":\"1\"},"
			+ "{\"uid\":\"12\",\"nickname\":\"B\",\"score\":\"1200\",\"rank\":\"2\"},{\"uid\":\"13\",\"nickname\":\"me\",\"score\":\"0\",\"rank\":\"3\"}]}}");
		Click("MainUI OnShop");
		Click("MainUI OnPlay");
		EngineHost.RunSeconds(11);
		var hud = GameRunUI.self;
		Assert.True(hud.challegeGroup.activeSelf);
		Assert.Equal("距离下个目标", hud.tipLabel.text);
		Assert.Equal("B", hud.challengeNameLabel.text);	// the nearest rival above
		int toGo = int.Parse(hud.challengeLabel.text.TrimEnd('分'));
		int score = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore());
		Assert.InRange(toGo, 1200 - score, 1200 - score + 20);
		Assert.True(score > 0);
		Assert.NotNull(hud.GetComponent<ImageLoader>().image.mainTexture);	// the rival's portrait
	}

	[Fact]
	public void MenuLinksCallThePhoneOrSayThereIsNoNetwork()
	{
		Boot();
		string log = Log(() =>
		{
			Click("MainUI OnExit");
			Click("MainUI OnMoreGame");
			Click("MainUI onActIconClick");
		});
		Assert.Contains("PaymentJoy::exitGame", log);	// the phone's exit dialog
		Assert.Contains("PaymentJoy::startMoreGame", log);
		Assert.Contains("SdkAPI::getActivityPage", log);
		Click("MainUI onCarClick");	// a web page: no network here
		Assert.True(Shown(UIManager.self.internetTipUI.gameObject));
	}

	[Fact]
	public void ResultRewardIconsShowTheirItemTip()
	{
		BootAfterGuide();
		StartRun();
		PlayerControl.self.SetDead(DeadMode.Dead);	// the runner hits an obstacle
		EngineHost.RunSeconds(2.5f);
		Click("RescurrectionUI OnClose");	// no revive
		EngineHost.RunSeconds(5);	// the results open the run's box: coins, then the first card
		var tip = UIManager.self.itemTipUI;
		Click("reward1 onMouseClick");	// coins have no tip
		Assert.False(Shown(tip.gameObject));
		Click("reward2 onMouseClick");
		Assert.True(Shown(tip.gameObject));
		Assert.Equal("实物玩具卡片。收集总数16张卡片就可获得实物玩具。", tip.itemTipLabel.text);
		Click("itemTipUI OnClose");
		Assert.False(Shown(tip.gameObject));
	}
}
