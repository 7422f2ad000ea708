using UnityEngine;

// Scene 1's parts for daily rewards, lottery, red packets, cards, gift offers: what the scene file would hold beyond each panel's own script.
public static partial class Scenes
{
	static void BuildRewardsParts(Component uiManager)
	{
		// UIManager.AlertTipWithPic is a prefab (the reward alert with pictures), not a panel: it carries AlertPictItem.
		var alertWithPic = Root("AlertTipWithPic", "AlertPictItem");
		EngineHost.RegisterPrefab("UI/AlertTipWithPic", alertWithPic);
		Set(uiManager, "AlertTipWithPic", alertWithPic);

		// The daily reward's two golden eggs: buttons whose UIButtonMessage sends PoundEgg (with the button) to the panel.
		var sevenDay = Panel(uiManager, "sevenDayRewardUI");
		foreach (var egg in new[] { "leftEggBtn", "rightEggBtn" })
			ButtonTo(Child(sevenDay, egg), sevenDay, "PoundEgg");

		// The menu's endless-mode button "PlayButton0" (UIButtonMessage OnMainPlay with the button): MainUI.OnMainPlay offers
		// the role-10 push (GuangtouqiangPushUI) only when played from it.
		var mainUI = Panel(uiManager, "MainUI");
		ButtonTo(Child(mainUI, "PlayButton0"), mainUI, "OnMainPlay");

		// The 7-day sign-in's day marks, one a day (newSignInUI.sprite_days).
		var signIn = Panel(uiManager, "NewSignInPanel");
		var days = new GameObject[7];
		for (int i = 0; i < days.Length; i++) days[i] = Child(signIn, "day" + (i + 1));
		Set(Get(signIn, "newSignInUI"), "sprite_days", days);

		BuildRedEnvelope(Panel(uiManager, "RedEnvolopePanel"));
		BuildCards(Panel(uiManager, "CardUIPanel"));
		BuildRedPacket(Panel(uiManager, "RedPacketUI"));
		BuildClickDemo(Panel(uiManager, "PanelAnchor"));
		// The bounce role gift (BounceRoleGiftUI), a panel that no UIManager field names: hidden until shown.
		Child(Panel(uiManager, "PanelAnchor"), "BounceRoleGiftUI", "BounceRoleGiftUI").SetActive(false);

		// The prize board's four card rows (PuzzleUI.puzzleNumLabels).
		var puzzle = Panel(uiManager, "PuzzleUI");
		var rows = new UILabel[4];
		for (int i = 0; i < rows.Length; i++) rows[i] = Child(puzzle, "puzzleNum" + (i + 1), "UILabel").GetComponent<UILabel>();
		Set(Get(puzzle, "PuzzleUI"), "puzzleNumLabels", rows);

		// The rank reward panel of SDKLinkUIManager (RewardPanel): its reward group (hidden until shown) with the tip, count and
		// two item icons (0 an item, 1 diamonds), and the prize form group.
		var sdk = GameObject.Find("SDKLinkUI");
		var rewardPanel = Child(sdk, "rewardPanel", "RewardPanel");
		var rewardGroup = Child(rewardPanel, "rewardGroup");
		Set(Get(rewardPanel, "RewardPanel"), "rewardGroup", rewardGroup);
		Set(Get(rewardPanel, "RewardPanel"), "rewardTipsLabel", Child(rewardGroup, "rewardTips", "UILabel"));
		Set(Get(rewardPanel, "RewardPanel"), "numLabel", Child(rewardGroup, "num", "UILabel"));
		Set(Get(rewardPanel, "RewardPanel"), "itemicons", new[] { Child(rewardGroup, "itemIcon"), Child(rewardGroup, "diamondIcon") });
		rewardGroup.SetActive(false);
		var inputGroup = Child(rewardPanel, "inputGroup");
		Set(Get(rewardPanel, "RewardPanel"), "inputGroup", inputGroup);
		Set(Get(rewardPanel, "RewardPanel"), "inputTipsLabel", Child(inputGroup, "inputTips", "UILabel"));
		inputGroup.SetActive(false);
		Set(Get(sdk, "SDKLinkUIManager"), "rewardPanel", rewardPanel);
	}

	// The red-envelope panel (RedEnvolopeUI): its sound, the flying reward icons and their paths, the point-redemption buttons.
	static void BuildRedEnvelope(GameObject panel)
	{
		var ui = Get(panel, "RedEnvolopeUI");
		Add(panel, "AudioSource"); // the panel's own AudioSource (GetComponent<AudioSource>)
		// Four icons flying in (popsIn), each a Path_tween under a group that scales in (TweenScale on the parent).
		var popsIn = new GameObject[4];
		for (int i = 0; i < popsIn.Length; i++)
		{
			var group = Child(panel, "popIn" + (i + 1), "TweenScale");
			group.GetComponent<UITweener>().enabled = false;
			popsIn[i] = RewardPathIcon(group, "pop");
		}
		Set(ui, "popsIn", popsIn);
		// Six reward icons flying out (popsOut): group (TweenScale) / row / icon (Path_tween) / prop picture (UISprite, "Num" label, "LightGlow 1").
		var outGroup = Child(panel, "popsOut", "TweenScale");
		outGroup.GetComponent<UITweener>().enabled = false;
		var outRow = Child(outGroup, "row");
		var popsOut = new GameObject[6];
		for (int i = 0; i < popsOut.Length; i++)
		{
			popsOut[i] = RewardPathIcon(outRow, "popOut" + (i + 1));
			var prop = Child(popsOut[i], "prop", "UISprite");
			Child(prop, "Num", "UILabel");
			Child(prop, "LightGlow 1");
		}
		Set(ui, "popsOut", popsOut);
		// The flight paths: two waypoints each (a start and an end point on the panel).
		foreach (var path in new[] { "pathIn_pop1", "pathIn_pop2", "pathIn_pop3", "pathIn_pop4",
			"pathOut_pop1_LuckyBag", "pathOut_pop2_LuckyBag", "pathOut_pop3_LuckyBag", "pathOut_pop4_LuckyBag", "pathOut_pop5_LuckyBag", "pathOut_pop6_LuckyBag",
			"pathOut_pop1_RedEnvolope_Level1", "pathOut_pop2_RedEnvolope_Level1", "pathOut_pop3_RedEnvolope_Level1", "pathOut_pop4_RedEnvolope_Level1",
			"pathOut_pop1_RedEnvolope_Level2", "pathOut_pop2_RedEnvolope_Level2", "pathOut_pop3_RedEnvolope_Level2", "pathOut_pop4_RedEnvolope_Level2", "pathOut_pop5_RedEnvolope_Level2",
			"pathOut_pop1_RedEnvolope_Level3", "pathOut_pop2_RedEnvolope_Level3", "pathOut_pop3_RedEnvolope_Level3", "pathOut_pop4_RedEnvolope_Level3", "pathOut_pop5_RedEnvolope_Level3", "pathOut_pop6_RedEnvolope_Level3" })
			Set(ui, path, RewardWaypoints(Child(panel, path), 2));
		// The five point-redemption buttons (ConversionBtn, with their sprite), at the points RedEnvolopeUI's bar marks.
		int[] needPoints = { 10, 25, 88, 188, 500 };
		for (int i = 0; i < needPoints.Length; i++)
		{
			var conversion = Get(Child(panel, "conversion" + (i + 1), "UISprite", "ConversionBtn"), "ConversionBtn");
			Set(conversion, "curlevel", System.Enum.ToObject(FindType("ConvertLevel"), i));
			Set(conversion, "needpoint", needPoints[i]);
		}
	}

	// An icon that flies along a path: a Path_tween moving the icon itself.
	static GameObject RewardPathIcon(GameObject parent, string name)
	{
		var icon = Child(parent, name, "Path_tween");
		Set(Get(icon, "Path_tween"), "targetObj", icon);
		return icon;
	}

	// A path of n waypoints "p0".."p<n-1>" under holder.
	static Transform[] RewardWaypoints(GameObject holder, int n)
	{
		var points = new Transform[n];
		for (int i = 0; i < n; i++)
		{
			points[i] = Child(holder, "p" + i).transform;
			points[i].localPosition = new Vector3(0, 100 * i, 0);
		}
		return points;
	}

	// The card-flip panel (CardUI.cards): six cards, each with its flip (CardAnima) and face (CardItemUI); the last is the member card.
	static void BuildCards(GameObject panel)
	{
		var cards = (System.Collections.IList)System.Activator.CreateInstance(typeof(System.Collections.Generic.List<>).MakeGenericType(FindType("CardItemUI")));
		for (int i = 0; i < 6; i++)
		{
			var card = Get(Child(panel, "card" + (i + 1), "CardAnima", "CardItemUI"), "CardItemUI");
			if (i == 5) Set(card, "isVipItem", true); // the member (VIP) card
			cards.Add(card);
		}
		Set(Get(panel, "CardUI"), "cards", cards);
	}

	// The red-packet panel (RedPacketUI): its two price buttons, three steps, the role models, the reward icon prefab and its four clips.
	static void BuildRedPacket(GameObject panel)
	{
		var ui = Get(panel, "RedPacketUI");
		var btnType = FindType("BtnConmmon");
		var prices = System.Array.CreateInstance(btnType, 2);
		for (int i = 0; i < prices.Length; i++)
		{
			var btn = Child(panel, i == 0 ? "btnLeft" : "btnRight", "UIButton");
			var price = System.Activator.CreateInstance(btnType);
			Set(price, "btn", btn.GetComponent<UIButton>());
			Set(price, "btnLabel", Child(btn, "label", "UILabel").GetComponent<UILabel>());
			Set(price, "btnPayType", Child(btn, "payType", "UISprite").GetComponent<UISprite>());
			Set(price, "btnPayNum", Child(btn, "payNum", "UILabel").GetComponent<UILabel>());
			prices.SetValue(price, i);
		}
		Set(ui, "btnPrices", prices);
		// The steps of one opening: 0 choose a packet, 1 open it, 2 the rewards.
		var steps = new System.Collections.Generic.List<GameObject>();
		for (int i = 0; i < 3; i++) steps.Add(Child(panel, "step" + (i + 1)));
		Set(ui, "StepsUI", steps);
		// The role models a push offer shows, one a role (index = role id), each with its Animation.
		var models = new System.Collections.Generic.List<GameObject>();
		for (int i = 0; i < 12; i++) models.Add(Child(panel, "role" + i, "Animation"));
		Set(ui, "myCharacter", models);
		// The reward icon prefab (RedPacketInfo).
		var icon = Root("RedPacketItem", "RedPacketInfo");
		EngineHost.RegisterPrefab("UI/RedPacketItem", icon);
		Set(ui, "myPrefab", icon);
		// The packet's clips: 0 shake, 1 open, 2 leftover paper, 3 the monkey comes out.
		var clips = new AnimationClip[4];
		string[] names = { "redpacket_shake", "redpacket_open", "redpacket_paper", "redpacket_monkey" };
		for (int i = 0; i < clips.Length; i++) clips[i] = Resources.Load<AnimationClip>("Animations/" + names[i]);
		Set(ui, "allAni", clips);
	}

	// The tap-chest bonus (ClickDemoUI): its own panel object, opened by its openPanel; timer, tap limit, paths, reward prefabs, slots.
	static void BuildClickDemo(GameObject anchor)
	{
		var panel = Child(anchor, "ClickDemoUI", "ClickDemoUI");
		panel.SetActive(false);
		var ui = Get(panel, "ClickDemoUI");
		Set(ui, "limitTime", 10f); // inspector value: seconds to tap
		Set(ui, "clickCountLimit", 50); // inspector value: taps that fill the bar
		// Three flight paths, each a holder with waypoints named in travel order.
		var paths = new GameObject[3];
		for (int i = 0; i < paths.Length; i++)
		{
			paths[i] = Child(panel, "path" + (i + 1));
			RewardWaypoints(paths[i], 2);
		}
		Set(ui, "path_ObjsInspect", paths);
		// The reward prefabs: an icon that flies (Path_tween) with its count label.
		foreach (var field in new[] { "coinPrefab", "prop1Prefab", "prop2Prefab", "prop3Prefab", "prop4Prefab" })
		{
			var prefab = Root(field, "UISprite", "Path_tween");
			Set(Get(prefab, "Path_tween"), "targetObj", prefab);
			Child(prefab, "count", "UILabel");
			EngineHost.RegisterPrefab("UI/ClickDemo/" + field, prefab);
			Set(ui, field, prefab);
		}
		// The four prop slots (Containner: picture and count).
		var slotType = FindType("Containner");
		var slots = System.Array.CreateInstance(slotType, 4);
		for (int i = 0; i < slots.Length; i++)
		{
			var slot = Child(panel, "slot" + (i + 1), "UISprite");
			var containner = System.Activator.CreateInstance(slotType);
			Set(containner, "uiSprite", slot.GetComponent<UISprite>());
			Set(containner, "uiLable", Child(slot, "count", "UILabel").GetComponent<UILabel>());
			slots.SetValue(containner, i);
		}
		Set(ui, "my_Containner", slots);
	}
}
