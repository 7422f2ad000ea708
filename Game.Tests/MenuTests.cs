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
	static void StartRun()
	{
		Click("MainUI OnMainPlay");
		Click("MainUI OnPlay");
		EngineHost.RunSeconds(10);
	}

	static float Distance => BearUIManager.getInstance().mInf.GetGameDistance();

	static bool Shown(GameObject panel) => panel.activeInHierarchy;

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
		string log = Log(() => Commands.Run("key Escape", TextWriter.Null));
		Assert.False(Shown(ui.aboutUI.gameObject));
		Assert.True(Shown(ui.sevenDayRewardUI.gameObject));
		Assert.DoesNotContain("exitGame", log);
		Commands.Run("key Escape", TextWriter.Null);
		Assert.False(Shown(ui.sevenDayRewardUI.gameObject));
		log = Log(() => Commands.Run("key Escape", TextWriter.Null));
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
		ui.inputUI.input.text = "ABCD";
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
		Click("GameRunUI UseSafeHelmet");	// none held
		Assert.False(PropManager.self.isHelmet);
		Assert.True(Shown(UIManager.self.PropUI));
		Assert.Equal(GameState.ShopState, Master.gameState);
		Assert.Equal(GameState.Running, Master.preGameState);
	}

	[Fact]
	public void PauseHoldsTheRunThenResumesOrGoesBackToTheMenu()
	{
		BootAfterGuide();
		StartRun();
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
		Click("GameRunUI OnPause");
		Click("PauseUI OnMenu");
		Assert.False(Shown(ui.PauseUI));
		Assert.False(Shown(ui.GameRunUI));
		Assert.True(Shown(ui.MainUI));
		Assert.True(Shown(ui.House));
		Assert.Equal(GameState.Prepare, Master.gameState);
	}

	[Fact]
	public void LeavingTheAppPausesARun()
	{
		BootAfterGuide();
		StartRun();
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
		StartRun();
		var panel = UIManager.self.StartGameUI;
		Assert.Equal(1, PropManager.StartFlyerNum);	// a new player holds one
		BearGameManager.getInstance().mInf.ShowStartGameUI();	// the road's "show start panel" action
		Assert.True(Shown(panel));
		Assert.Equal(0, PropManager.StartFlyerNum);	// flown at once (fly automatically is on)
		Assert.False(panel.GetComponent<StartGameUI>().flyButton.activeSelf);
		EngineHost.RunSeconds(3.1f);
		Assert.False(Shown(panel));
		BearGameManager.getInstance().mInf.ShowStartGameUI();
		Assert.True(panel.GetComponent<StartGameUI>().flyButton.activeSelf);
		Click("StartGameUI OnFly");	// none left
		Assert.True(Shown(UIManager.self.PropUI));
		Assert.Equal(GameState.CHARGE, Master.gameState);
	}

	[Fact]
	public void GoldRankStartsEachRunWithAFreeFlightHelmetAndDoubleCoins()
	{
		PlayerPrefs.SetString("PlayerRankLevel", MD5Code.Encode("20"));	// honor rank Gold
		BootAfterGuide();
		StartRun();
		BearGameManager.getInstance().mInf.ShowStartGameUI();
		Assert.False(Shown(UIManager.self.StartGameUI));
		Assert.Equal(1, PropManager.StartFlyerNum);	// the flight is free
		Assert.True(PropManager.self.isHelmet);
		Assert.True(PropManager.self.isFreeHamlet);
		Assert.True(PropManager.self.isPlaytimeDoubleCoin);
	}
}
