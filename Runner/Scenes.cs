using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

// The scene builders: what the game's two scenes would hold (the scene files are not here).
// Each builder creates the scene's root objects with the game's real components, in the order
// the scripts need; art and prefabs are blank placeholders (see the engine stand-in).
public static partial class Scenes
{
	static readonly Assembly game = Assembly.Load("Assembly-CSharp");

	public static void Register()
	{
		EngineHost.RegisterScene(0, "Loading", BuildLoading);
		EngineHost.RegisterScene(1, "Demo", BuildMain);
	}

	// Boots the game as Unity would: loads the first scene (the caller then runs frames until the main menu is up).
	public static void Boot()
	{
		Register();
		EngineHost.LoadSceneNow(0);
	}

	// Scene 0: the loading screen, whose LoadingUI loads scene 1.
	static void BuildLoading()
	{
		Root("LoadingUI", "UISlider", "LoadingUI");
	}

	// Panels of UIManager whose script is named other than the field (field -> script).
	static readonly Dictionary<string, string> panelScripts = new Dictionary<string, string>
	{
		{ "RedEnvolopePanel", "RedEnvolopeUI" }, { "NewSignInPanel", "newSignInUI" },
		{ "ScoreCountUI", "ScoreCountPanel" }, { "RescurrectionUI", "ResurrectionUI" },
		{ "NewResurrectionUI", "New_ClickResurrectionUI" }, { "IOSCoinShopConfirmUI", "CoinShopConfirmUI" },
		{ "ExitUI", "ExitGameUI" }, { "RankPanelUI", "RankPanel" }, { "NewPetUI", "PetUI" },
		{ "DropPetEggPanel1", "DropPetEgg" }, { "DropPetEggPanel2", "DropPetEgg" },
		{ "CardUIPanel", "CardUI" }, { "firstUI", "FirstUI" }, { "joinChallengeUI", "JoinChallengeUI" },
		{ "choseUI", "ChoseUI" }, { "challengeUI", "ChallengeUI" }, { "singleChoseUI", "SingleChoseUI" },
		{ "challengeNewUI", "ChallengeNewUI" }, { "vsUI", "VsUI" }, { "weiXinSHare", "WeiXinShareUI" },
		{ "sellPaymentGroup", "SellPaymentGroup" }, { "roleGiftGroup", "RoleGiftGroup" },
		{ "vipGiftGroup", "VipGiftGroup" }, { "giftClickUI", "DoubleGiftBoxUI" }, { "superGriftGroup", "SuperGiftGroup" },
		{ "VIPPurchasePanel", "UI_VIPPurchasePanel" }, { "VIPShowPanel", "UI_VIPShowPanel" },
		{ "competitionUI", "CompetitionUI" }, { "competitionCountUI", "CompetitionCountUI" },
		{ "LimitGiftUI", "LimitGift" }, { "JewelPanelUI", "JewelUI" }, { "JewelShopPanelUI", "PearlShopUI" },
		{ "JewelResultPanelUI", "JewelResultUI" }, { "LackFragmentPanelUI", "LackFragmentUI" },
		{ "FragmentInfoPanelUI", "FragmentInfo" }, { "JewelGetRewardPanelUI", "JewelGetRewardUI" },
		{ "HonorUPanelUI", "HonorUI" }, { "PushEggPanelUI", "PushEggUI" }, { "DeathRelayPanleUI", "DeathrelayUI" },
		{ "GuangtouqiangPushPanelUI", "GuangtouqiangPushUI" }, { "EverydayTaskPanelUI", "EverydayTaskUI" },
		{ "CustomerServicePanelUI", "CustomerService" }, { "ChristmasGiftPushPanel", "ChristmasGiftPushUI" },
		{ "PetPushPanel", "" }, { "ChristmasRewardPanel", "ChristmasRewardUI" },
		{ "RoleLotteryPanel", "RoleLotteryUI" },
		{ "LoadingUI", "" }, // the in-game loading panel: LoadingUI's script belongs to scene 0 only
		{ "AlertTipWithPic", "" }, // a prefab (Scenes.Rewards.cs), not a panel
		{ "achieveCompleteTip", "" }, // the achievement toast: tweens only (Scenes.Results.cs)
		// Panels with no script of their own: other scripts show and hide them.
		{ "SinglePKPauseTipUI", "" }, { "portraitUI", "" }, { "challengeRecordUI", "" },
		{ "challengeRewardUI", "" }, { "rankChangeUI", "" },
	};

	// Scene 1: the game. Order matters: Awake runs in this order once the scene is built.
	static void BuildMain()
	{
		Root("GameManager", "GameManager");
		var sdk = Root("SDKLinkUI", "PlatformSDKManager", "AldeniaSDK", "SendLogManager", "SDKLinkUIManager",
			"PaymentSDK", "PaymentManagerDemo", "DorleRoControler");
		Set(Get(sdk, "PaymentManagerDemo"), "paymentSdk", Get(sdk, "PaymentSDK"));
		Set(Get(sdk, "PlatformSDKManager"), "scriptDefineSymbol", ""); // inspector string: the plain channel
		Root("PlayerData", "PlayerData");
		foreach (var manager in new[] { "RoleManager", "PropManager", "FairyManager", "AchievementManager",
			"ExpManager", "AdvancedManager", "ChallengeManger", "DeathRelayManager", "RankManager", "MusicManager",
			"JewelManager", "VipManager", "FileLoader", "NetLoader", "PetUpdateController", "MissionManager",
			"PuzzleManager", "ShowGiftsBoxManager", "IOSPaymentManager", "MessageManager", "LogPageManager",
			"PetManager" })
			Root(manager, manager);

		var player = Root("Player", "CharacterController", "PlayerControl");
		player.tag = "Player";
		Child(player, "Fairy");
		Root("Scoll", "Scoll");
		Root("FairyControl", "FairyControl");
		var camera = Root("Main Camera", "Camera", "CameraFollow"); // its target, CameraTarget, rides on the player (Scenes.Core.cs)
		camera.tag = "MainCamera";
		foreach (var name in new[] { "MapManager", "MapRandom", "AssetManager", "BossManager", "SceneLoadManager" })
			Root(name, name);
		// The road count of each of the three themes (scene<N>/Road_<N>_<i>), as the scene sets it.
		Set(Get(GameObject.Find("AssetManager"), "AssetManager"), "sceneMapNum", new[] { 10, 10, 10 });
		Set(Get(GameObject.Find("SceneLoadManager"), "SceneLoadManager"), "sceneMapNum", new[] { 10, 10, 10 });
		Root("MapLoading", "UISlider", "MapLoading");

		var house = Root("3DUIHouse", "UIHouse");
		var uiRoot = Root("UI Root (2D)", "UIManager");
		var uiCamera = Child(uiRoot, "Camera", "Camera", "UICamera");
		uiCamera.layer = LayerMask.NameToLayer("NGUI");
		var anchor = Child(uiCamera, "PanelAnchor");
		var uiManager = Get(uiRoot, "UIManager");
		Set(uiManager, "PanelAnchor", anchor);
		Set(uiManager, "House", house);
		foreach (var field in uiManager.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.GetValue(uiManager) as UnityEngine.Object != null) continue;
			string script;
			if (field.FieldType.Assembly == game) script = field.FieldType.Name; // a panel named by its script
			else if (field.FieldType != typeof(GameObject)) continue;
			else if (!panelScripts.TryGetValue(field.Name, out script)) script = field.Name;
			var panel = Child(anchor, field.Name, script);
			panel.SetActive(false);
			field.SetValue(uiManager, field.FieldType == typeof(GameObject) ? (object)panel : panel.GetComponent(field.FieldType));
		}
		// What each area's screens hold beyond their panel (Scenes.<Area>.cs).
		BuildMenuParts(uiManager);
		BuildResultsParts(uiManager);
		BuildShopParts(uiManager);
		BuildRolesParts(uiManager);
		BuildRewardsParts(uiManager);
		BuildCompetitionParts(uiManager);
		BuildJewelParts(uiManager);
		BuildDorleRoParts(uiManager);
		BuildVipParts(uiManager);
		BuildCoreParts();
		Root("LoadedLevelTrigger", "LoadedLevelTrigger");
	}

	// A panel of UIManager by its field name.
	public static GameObject Panel(Component uiManager, string field)
	{
		var value = uiManager.GetType().GetField(field).GetValue(uiManager);
		return value as GameObject ?? ((Component)value).gameObject;
	}

	public static GameObject Root(string name, params string[] scripts)
	{
		var go = new GameObject(name);
		foreach (var s in scripts)
			if (s != "") Add(go, s);
		return go;
	}

	public static GameObject Child(GameObject parent, string name, params string[] scripts)
	{
		var go = Root(name, scripts);
		go.transform.parent = parent.transform;
		return go;
	}

	// The game's component of that name (or the stand-in's); a class not in the build is skipped.
	public static Component Add(GameObject go, string typeName)
	{
		var type = FindType(typeName);
		if (type == null || !typeof(Component).IsAssignableFrom(type))
		{
			Console.WriteLine("[scene] no component " + typeName + " for " + go.name);
			return null;
		}
		return go.AddComponent(type);
	}

	public static Type FindType(string name)
	{
		return game.GetType(name) ?? typeof(GameObject).Assembly.GetType("UnityEngine." + name)
			?? Assembly.Load("NGUI").GetType(name);
	}

	public static Component Get(GameObject go, string typeName)
	{
		var type = FindType(typeName);
		return type == null ? null : go.GetComponent(type);
	}

	// A button whose UIButtonMessage sends the message to the target, with the button as the argument.
	static GameObject MessageButton(GameObject parent, string name, GameObject target, string message)
	{
		var button = Child(parent, name, "BoxCollider");
		ButtonTo(button, target, message);
		return button;
	}

	// The same on an object that is already there.
	static void ButtonTo(GameObject button, GameObject target, string message)
	{
		var msg = Add(button, "UIButtonMessage");
		Set(msg, "target", target);
		Set(msg, "functionName", message);
	}

	// Sets a field the scene would have set in the inspector.
	public static void Set(object target, string field, object value)
	{
		if (target == null) return;
		var f = target.GetType().GetField(field, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
		if (f != null) f.SetValue(target, value is GameObject && f.FieldType != typeof(GameObject) && value != null
			? ((GameObject)value).GetComponent(f.FieldType) : value);
	}
}
