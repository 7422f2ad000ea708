using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using DorleRo;
using UnityEngine;
using Xunit;

// The module framework (DorleRoControler, dynamic atlases, the event bus, the host DefaudorleRoInfImpl)
// and the task-exchange module. Module bundles come from a server that is not here (the AssetBundle
// stand-in is empty), so where a bundle would hand the controller its configs, atlases or module
// code, the test hands them over through the controller's own calls (AddButtonEvent, AddPageEvent,
// CheckEvent, LTDynamicAtlas.Add, AddAssembly), with config text in the format its loader reads. The
// task module's host is such a module loader too: the test calls its entry (Intialize, Show).
public class DorleRoTests : GameTest
{
	const BindingFlags Statics = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static;
	const BindingFlags Members = BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance;

	// The module side keeps static state (singletons, listeners, atlases) that a new process starts
	// without; the engine is fresh for each test, so these are too.
	public DorleRoTests()
	{
		typeof(LTTaskExchangeManager).GetField("_instance", Statics).SetValue(null, null);
		typeof(DorleRoPackageListDataListener).GetField("mEvent", Statics).SetValue(null, null);
		typeof(DorleRoPackageListDataListener).GetField("serverParam", Statics).SetValue(null, null);
		typeof(LTDynamicAtlas).GetField("_AtlasChanged", Statics).SetValue(null, null);
		((System.Collections.IDictionary)typeof(LTDynamicAtlas).GetField("mAtlasMap", Statics).GetValue(null)).Clear();
		DorleRoGameEventDispatcher.ClearSceneListeners();
	}


	static bool Exists(string name) => EngineHost.AllObjects.Any(g => g.name == name);

	// What a bundle's loader does with a config text: read it, then hand each entry on by the
	// controller's own method.
	static void HandOver<T>(string method, string xml, Func<T, string> key)
	{
		List<T> list;
		LTUtils.OpenSerializedInfoByContent(xml, out list);
		foreach (var item in list)
			typeof(DorleRoControler).GetMethod(method, Members).Invoke(DorleRoControler.Instance, new object[] { key(item), item });
	}

	// The controller's check after a bundle's configs are read.
	static void CheckEvent()
	{
		typeof(DorleRoControler).GetMethod("CheckEvent", Members).Invoke(DorleRoControler.Instance,
			new object[] { DorleRoManager.Instance.Inf.GetUIRoot() });
	}

	static UIAtlas Atlas(string name) => new GameObject(name).AddComponent<UIAtlas>();

	// The task module started as its host starts it, then its page opened.
	static void OpenTaskPage(Action<bool> onLoad = null, Action<int> onTaskChange = null)
	{
		LTTaskExchangeManager.Instance.Intialize(onLoad ?? (b => { }), onTaskChange ?? (n => { }));
		LTTaskExchangeManager.Instance.Show();
		EngineHost.Step();
	}

	// The event config in the player's data folder (where an updated config wins over the shipped
	// one), the shipped one with other dates.
	static void WriteTaskWindow(DateTime start, DateTime end)
	{
		string xml = File.ReadAllText(Path.Combine(Application.dataPath, "Resources", "TaskExchangeConfig.xml"));
		xml = Regex.Replace(xml, "<startTime>.*</startTime>", "<startTime>" + start.ToString("yyyy-MM-dd HH:mm:ss") + "</startTime>");
		xml = Regex.Replace(xml, "<endTime>.*</endTime>", "<endTime>" + end.ToString("yyyy-MM-dd HH:mm:ss") + "</endTime>");
		File.WriteAllText(Path.Combine(Application.persistentDataPath, "TaskExchangeConfig.xml"), xml);
	}

	static string Page() => Commands.Screen("LTTaskExchangeUI");

	// ---- DorleRoControler ----

	// Frames until an object of that name shows up (at most the given seconds).
	static bool ShowsUpWithin(string name, float seconds)
	{
		for (int i = 0; i < seconds * 30; i++)
		{
			EngineHost.Step();
			if (Exists(name)) return true;
		}
		return false;
	}

	[Fact]
	public void WithoutNetworkTheModuleCheckTriesTheKnownAddressTenSecondsLaterAndKeepsItsVersion()
	{
		const string saved = "http://modules.example/modules_config.assetbundle";
		PlayerPrefs.SetString("DorleRoManager_Url_modules_config", saved); // the server's address, from an earlier start
		Boot(1);
		EngineHost.RunSeconds(7.5f);
		Assert.True(ShowsUpWithin("CheckModulesUpdate_" + saved, 3));
		EngineHost.RunFrames(3); // the download fails: no network
		Assert.False(Exists("CheckModulesUpdate_" + saved));
		Assert.False(PlayerPrefs.HasKey("DorleRoControler_" + saved));
	}

	[Fact]
	public void ThePackageListsModuleAddressIsKeptAndTriedTenSecondsLater()
	{
		Boot(1);
		const string url = "http://modules.example/modules_config_2.assetbundle";
		GameObject.Find("SDKLinkUI").SendMessage("onGotPackageListData",
			"{\"status\":\"1\",\"param\":{\"modules_config\":\"" + url + "\"},\"charge\":[]}");
		EngineHost.RunSeconds(9.8f);
		Assert.True(ShowsUpWithin("CheckModulesUpdate_" + url, 0.5f));
		Assert.Equal(url, PlayerPrefs.GetString("DorleRoManager_Url_modules_config", ""));
	}

	[Fact]
	public void AButtonConfigReskinsAndRewiresAButtonOnceItsModuleTypeArrivesAndForceHidesAnother()
	{
		Boot();
		var atlas = Atlas("ModuleButtons");
		LTDynamicAtlas.Add(atlas.name, atlas, false);
		HandOver<GameUIPageButtonConfig>("AddButtonEvent", "<ArrayOfGameUIPageButtonConfig>" +
			"<GameUIPageButtonConfig><buttonPath>MainUI/actIconBtn</buttonPath><isShowBtn>1</isShowBtn>" +
			"<buttonImagePath>Background</buttonImagePath><buttonImgAtlas>ModuleButtons</buttonImgAtlas>" +
			"<buttonImagePic>task_entry</buttonImagePic><newFuncMonoName>ModuleEntryButton</newFuncMonoName>" +
			"<newFuncMethodName>OpenModulePage</newFuncMethodName></GameUIPageButtonConfig>" +
			"<GameUIPageButtonConfig><buttonPath>MainUI/moreGameBtn</buttonPath><isHideBtnForce>1</isHideBtnForce></GameUIPageButtonConfig>" +
			"</ArrayOfGameUIPageButtonConfig>", c => c.buttonPath);
		CheckEvent();

		var button = Commands.Find("MainUI/actIconBtn");
		Assert.True(button.activeInHierarchy);
		var sprite = button.transform.Find("Background").GetComponent<UISprite>();
		Assert.NotEqual("task_entry", sprite.spriteName); // waits for the module's type
		Assert.False(Commands.Find("MainUI/ForceHideButtonModule/moreGameBtn").activeInHierarchy);

		DorleRoControler.Instance.AddAssembly(typeof(ModuleEntryButton).Assembly); // the module's code arrives
		Assert.Equal("task_entry", sprite.spriteName);
		Assert.Same(atlas, sprite.atlas);
		Run("click MainUI/actIconBtn");
		Assert.Equal(1, button.GetComponent<ModuleEntryButton>().clicks);
	}

	[Fact]
	public void APageLifeConfigCallsItsStaticMethodWhenThePageShowsAfterTheDelay()
	{
		Boot();
		HandOver<GameUIPageLifeCircleConfig>("AddPageEvent", "<ArrayOfGameUIPageLifeCircleConfig><GameUIPageLifeCircleConfig>" +
			"<pageName>MainUI</pageName><lifeMethod>OnEnable</lifeMethod><assemblyName>Assembly-CSharp</assemblyName>" +
			"<typeName>GameUtil.GameUtil</typeName><methodName>SaveEnterPage</methodName><param>{\"0\":\"MainUI\"}</param>" +
			"<delay>1</delay></GameUIPageLifeCircleConfig></ArrayOfGameUIPageLifeCircleConfig>", c => c.pageName);
		CheckEvent();
		EngineHost.RunSeconds(0.9f);
		Assert.Equal(0, PlayerPrefs.GetInt("EnterPage_MainUI", 0));
		EngineHost.RunSeconds(0.2f);
		Assert.Equal(1, PlayerPrefs.GetInt("EnterPage_MainUI", 0));

		UIManager.self.ShowPanel(UIManager.self.MainUI, false);
		UIManager.self.ShowPanel(UIManager.self.MainUI, true);
		EngineHost.RunSeconds(1.1f);
		Assert.Equal(2, PlayerPrefs.GetInt("EnterPage_MainUI", 0));
	}

	// ---- dynamic atlas, event bus ----

	[Fact]
	public void ADynamicAtlasUsesTheServersAtlasOnceItArrives()
	{
		Boot();
		int changes = 0;
		LTDynamicAtlas.AtlasChanged += name => { if (name == "ItemIcons") changes++; };
		var local = Atlas("ItemIcons");
		var entry = LTDynamicAtlas.Add("ItemIcons", local, true);
		Assert.Same(entry, LTDynamicAtlas.Get("ItemIcons"));
		var sprite = new GameObject("icon").AddComponent<UISprite>();
		sprite.atlas = local;
		sprite.SetImageSprite("coin");
		Assert.Same(local, sprite.atlas);
		Assert.Equal("coin", sprite.spriteName);

		var server = Atlas("ItemIcons");
		Assert.Same(entry, LTDynamicAtlas.Add("ItemIcons", server, false));
		Assert.Equal(2, changes);
		sprite.SetImageSprite("diamond");
		Assert.Same(server, sprite.atlas);
		Assert.Equal("diamond", sprite.spriteName);
		Assert.Null(LTDynamicAtlas.Get("NoSuchAtlas"));
	}

	[Fact]
	public void TheEventBusDefersARemovalMadeWhileDispatching()
	{
		var heard = new List<string>();
		DorleRoOnGameEvent first = null;
		first = (s, e) => { heard.Add("first"); DorleRoGameEventDispatcher.removeListener("Bus", first); };
		DorleRoGameEventDispatcher.addListener("Bus", first);
		DorleRoGameEventDispatcher.addListener("Bus", (s, e) => heard.Add("second"));
		DorleRoGameEventDispatcher.addListener("Bus", (s, e) => heard.Add("third"));
		DorleRoGameEventDispatcher.dispatcherEvent(null, new DorleRoGameEvent("Bus"));
		Assert.Equal(new[] { "first", "second", "third" }, heard);
		heard.Clear();
		DorleRoGameEventDispatcher.dispatcherEvent(null, new DorleRoGameEvent("Bus"));
		Assert.Equal(new[] { "second", "third" }, heard);
	}

	// ---- the host (DefaudorleRoInfImpl) ----

	[Fact]
	public void TheHostReadsAndChangesItemsByIdButNeverBelowZero()
	{
		Boot();
		var inf = DorleRoManager.Instance.Inf;
		Assert.Equal("金币", inf.GetPlayerItemInfo(2).name);
		Assert.Equal(1000, inf.GetPlayerItemInfo(2).Count);
		Assert.True(inf.ChangePlayerItemCount(2, 500));
		Assert.Equal(1500, PlayerData.Coin);
		Assert.False(inf.ChangePlayerItemCount(3, -100));
		Assert.Equal(20, PlayerData.Diamond);
		Assert.True(inf.ChangePlayerItemCount(1001, 2));
		Assert.Equal("安全帽", inf.GetPlayerItemInfo(1001).name);
		Assert.Equal(2, inf.GetPlayerItemInfo(1001).Count);
	}

	[Fact]
	public void TheHostsCoinPurchaseAsksFirstAndAnUnpaidAnswerReportsFalse()
	{
		Boot();
		bool? paid = null;
		DorleRoManager.Instance.Inf.StartBuyCoinOrDiamond(2, 3000, r => paid = r, null);
		Assert.True(UIManager.self.lackCoinDiamond.gameObject.activeInHierarchy);
		Assert.Null(paid);
		Run("click lackCoinDiamond OnSure");
		EngineHost.RunFrames(2);
		Assert.Equal(26, PaymentManagerDemo.instance.paymentSdk.curChargeindex);
		Assert.False(paid);
		Assert.Equal(1000, PlayerData.Coin);
	}

	[Fact]
	public void APaidChargeThroughTheHostRaisesThePaymentTotalAndTheTasksAreRecheckedAfterHalfASecond()
	{
		Boot();
		int claimable = -1;
		LTTaskExchangeManager.Instance.Intialize(b => { }, n => claimable = n);
		Assert.Equal(1, claimable); // the first login day
		Billing.AnswerPaid = true;
		bool? paid = null;
		DorleRoManager.Instance.Inf.StartBuyCharge(17, r => paid = r, null);
		EngineHost.RunFrames(2);
		Assert.True(paid);
		Assert.Equal(6f, DorleRoManager.Instance.Inf.GetTotalPayment());
		Assert.Equal(90, PlayerData.Diamond);
		Assert.Equal(1, DorleRoManager.Instance.Inf.GetChargeIdBuyTimes(17));
		Assert.Equal(1, claimable);
		EngineHost.RunSeconds(0.6f);
		Assert.Equal(2, claimable); // the 6-yuan charge step too
	}

	// ---- the task-exchange module ----

	[Fact]
	public void TheTaskPageShowsItsTaskRowsExchangeSlotsAndMoonCakes()
	{
		Boot();
		bool? opened = null;
		OpenTaskPage(b => opened = b);
		Assert.True(opened);
		Assert.True(Commands.Find("LTTaskExchangeUI").activeInHierarchy);
		string page = Page();
		Assert.Contains("Grid/Item_0/labTitle: \"累计登陆1天\"", page);
		Assert.Contains("Grid/Item_0/labProgress: \"1/1\"", page);
		Assert.Contains("Grid/Item_0/btnImg: [button02]", page);
		Assert.Contains("Grid/Item_1/labTitle: \"累计充值6元\"", page);
		Assert.Contains("Grid/Item_3/labProgress: \"0/1\"", page);
		Assert.Contains("Exchange_1/labPropCount: \"x5\"", page);
		Assert.Contains("Exchange_2/labCount: \"剩余[D39F17]20[-]个\"", page);
		Assert.Contains("LTTaskExchangeUI/labPropCount: \"x0\"", page);
		Assert.False(Commands.Find("LTTaskExchangeUI/TimeRow").activeSelf); // the shipped window has no end
	}

	[Fact]
	public void AWindowInProgressOpensTheModuleAndCountsDownToItsEnd()
	{
		Boot();
		WriteTaskWindow(DateTime.Today.AddDays(-1), DateTime.Today.AddDays(2));
		bool? opened = null;
		OpenTaskPage(b => opened = b);
		Assert.True(opened);
		Assert.True(Exists("DorleRoTimer_wait_to_close"));
		Assert.True(Commands.Find("LTTaskExchangeUI/TimeRow").activeSelf);
		Assert.Matches("^1天\\d\\d时\\d\\d分\\d\\d秒$", Commands.Find("TimeRow/labTime").GetComponent<UILabel>().text);
	}

	[Fact]
	public void OutsideItsWindowTheModuleStaysClosedAndTheMoonCakesAreWiped()
	{
		Boot();
		PlayerPrefs.SetInt("bear1_moon_cake_count", 7);
		WriteTaskWindow(new DateTime(2015, 1, 1), new DateTime(2015, 1, 31));
		bool? opened = null;
		LTTaskExchangeManager.Instance.Intialize(b => opened = b, n => { });
		Assert.False(opened);
		Assert.False(LTTaskExchangeManager.Instance.IsModuleOpend);
		Assert.Equal(0, LTTaskExchangeManager.Instance.MoonCakeCount);
		Assert.False(Exists("DorleRoTimer_wait_to_open")); // it will not open again
	}

	[Fact]
	public void ClaimingAStepGivesItsMoonCakesAndMovesTheRowToItsNextTarget()
	{
		Boot();
		OpenTaskPage();
		Run("click LTTaskExchangeUI/TaskScroll/Grid/Item_0 OnCollection");
		Assert.Equal(1, LTTaskExchangeManager.Instance.MoonCakeCount);
		Assert.Equal(1, PlayerPrefs.GetInt("LTTaskExchangeManager_Reward_Step_1", 0));
		string page = Page();
		Assert.Contains("LTTaskExchangeUI/labPropCount: \"x1\"", page);
		Assert.Contains("Grid/Item_0/labTitle: \"累计登陆2天\"", page);
		Assert.Contains("Grid/Item_0/labProgress: \"1/2\"", page);
		Assert.Contains("Grid/Item_0/btnImg: [button01]", page);
		Assert.Contains("恭喜获得月饼 * 1", Commands.Screen("SDKLinkUI"));

		Run("click LTTaskExchangeUI/TaskScroll/Grid/Item_0 OnCollection");
		Assert.Equal(1, LTTaskExchangeManager.Instance.MoonCakeCount);
		Assert.Contains("当前任务数量不够，请继续努力", Commands.Screen("SDKLinkUI"));
	}

	[Fact]
	public void FinishingATasksLastStepCountsInTheFinishedTasksRow()
	{
		Boot();
		PlayerPrefs.SetInt("LTTaskExchangeManager_Reward_Step_1", 3);
		PlayerPrefs.SetInt("LTTaskExchangeManager_Login", 4); // today's start makes it 5
		int claimable = -1;
		OpenTaskPage(null, n => claimable = n);
		Assert.Contains("Grid/Item_3/labProgress: \"0/1\"", Page());
		Run("click LTTaskExchangeUI/TaskScroll/Grid/Item_0 OnCollection");
		Assert.Equal(5, LTTaskExchangeManager.Instance.MoonCakeCount);
		string page = Page();
		Assert.Contains("Grid/Item_0/btnImg: [button03]", page);
		Assert.Contains("Grid/Item_3/labProgress: \"1/1\"", page);
		Assert.Contains("Grid/Item_3/btnImg: [button02]", page);
		Assert.Equal(1, claimable);
	}

	[Fact]
	public void AnExchangeSpendsMoonCakesGrantsItsItemsAndStopsAtItsCap()
	{
		Boot();
		PlayerPrefs.SetInt("bear1_moon_cake_count", 10);
		OpenTaskPage();
		Run("click LTTaskExchangeUI/Exchanges/Exchange_1 OnExchange"); // 10 diamonds for 5
		Assert.Equal(30, PlayerData.Diamond);
		Assert.Equal(5, LTTaskExchangeManager.Instance.MoonCakeCount);
		Assert.Contains("钻石x10", Commands.Screen("SDKLinkUI"));
		Run("click LTTaskExchangeUI/Exchanges/Exchange_2 OnExchange"); // costs 8
		Assert.Equal(5, LTTaskExchangeManager.Instance.MoonCakeCount);
		Assert.Contains("道具数量不足，完成任务获得更多道具！", Commands.Screen("SDKLinkUI"));

		LTTaskExchangeManager.Instance.MoonCakeCount = 16;
		int helmets = PropManager.self.GetPropNum(PropType.Helmet), magnets = PropManager.self.GetPropNum(PropType.Magnet);
		Run("click LTTaskExchangeUI/Exchanges/Exchange_2 OnExchange"); // a helmet and a magnet, once
		Assert.Equal(8, LTTaskExchangeManager.Instance.MoonCakeCount);
		Assert.Equal(helmets + 1, PropManager.self.GetPropNum(PropType.Helmet));
		Assert.Equal(magnets + 1, PropManager.self.GetPropNum(PropType.Magnet));
		Assert.Contains("Exchange_2/labCount: \"剩余[D39F17]19[-]个\"", Page());
		Assert.False(Commands.Find("Exchange_2/rlPrice").activeSelf);
		Assert.True(Commands.Find("Exchange_2/rlNormal").activeSelf);
		Run("click LTTaskExchangeUI/Exchanges/Exchange_2 OnExchange");
		Assert.Equal(8, LTTaskExchangeManager.Instance.MoonCakeCount);
		Assert.Contains("该物品已经兑换过，不能继续兑换！", Commands.Screen("SDKLinkUI"));
	}

	[Fact]
	public void CloseFirstDismissesTheRulesThenThePage()
	{
		Boot();
		OpenTaskPage();
		Run("click LTTaskExchangeUI ShowDesc");
		Assert.True(Commands.Find("LTTaskExchangeUI/rlDesc").activeSelf);
		Run("click LTTaskExchangeUI OnClose");
		Assert.False(Commands.Find("LTTaskExchangeUI/rlDesc").activeSelf);
		Assert.True(Commands.Find("LTTaskExchangeUI").activeSelf);
		Run("click LTTaskExchangeUI OnClose");
		Assert.False(Commands.Find("LTTaskExchangeUI").activeSelf);
	}

	[Fact]
	public void InARunOneMoonCakeComesPerBandAndOnlyABestScoreRechecksTheTasks()
	{
		Boot();
		int claimable = -1;
		var tasks = LTTaskExchangeManager.Instance;
		tasks.Intialize(b => { }, n => claimable = n);
		tasks.OnGameStart();
		Assert.False(tasks.CanCreateMoonCake(99));
		Assert.True(tasks.CanCreateMoonCake(2000));
		Assert.False(tasks.CanCreateMoonCake(2000));
		Assert.True(tasks.CanCreateMoonCake(4000));
		tasks.OnGotMoonCakeInGame(2);
		Assert.Equal(2, tasks.MoonCakeCount);
		Assert.Contains("获得月饼 * 2", Commands.Screen("SDKLinkUI"));

		tasks.OnGameOver(500, 1200);
		Assert.Equal(1200f, PlayerPrefs.GetFloat("bear1_task_exchagne_totalDis", 0));
		Assert.Equal(1, claimable); // rechecked before this run's distance counts
		tasks.OnGameOver(400, 300);
		Assert.Equal(1, claimable); // no best score, no recheck
		tasks.OnGameOver(600, 0);
		Assert.Equal(2, claimable); // the 1000 m step too
	}
}

// A module's own script, as a downloaded module assembly would hold it: a button config re-wires a
// button's click to it.
public class ModuleEntryButton : MonoBehaviour
{
	public int clicks;

	public void OpenModulePage()
	{
		clicks++;
	}
}
