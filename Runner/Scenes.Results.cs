using UnityEngine;

// Scene 1's parts for results, revive, missions, achievements (ui-results): what the scene file would hold beyond each panel's own script.
public static partial class Scenes
{
	static void BuildResultsParts(Component uiManager)
	{
		var ui = (UIManager)uiManager;
		// The pet manager (PetManager.self): the results screen ranks the run with the chosen pet's id.
		if (PetManager.self == null) Root("PetManager", "PetManager");

		// The results screen (ScoreCountUI): its score board, whose ScoreBoard counts the run up each time the screen shows.
		var results = Panel(uiManager, "ScoreCountUI");
		var scorePanel = results.GetComponent<ScoreCountPanel>();
		Child(results, "ScoreBoard", "ScoreBoard");
		// The box's three reward slots (ItemDropMgr gives coins and up to two more): a model whose texture shows the reward,
		// with its item tip, and the count label under it.
		scorePanel.rewards = new GameObject[3];
		scorePanel.rewardLabels = new UILabel[3];
		for (int i = 0; i < 3; i++)
		{
			scorePanel.rewards[i] = Child(results, "reward" + (i + 1), "Renderer", "ItemTipProperty");
			scorePanel.rewardLabels[i] = Child(scorePanel.rewards[i], "num", "UILabel").GetComponent<UILabel>();
		}
		// The gold box drops in (its TweenPosition, played by ShowAnim; its end opens the box) and opens with the "tanchu" clip.
		var goldBox = Child(results, "goldBox", "TweenPosition", "Animation");
		var drop = goldBox.GetComponent<TweenPosition>();
		drop.enabled = false;
		drop.from = new Vector3(0f, 600f, 0f);
		drop.duration = 0.3f;
		drop.onFinished.Add(new EventDelegate(scorePanel, "onBoxDownAnimOver"));
		scorePanel.goldBox = goldBox;

		// The results screen's mission board (MissionInfoUI): three missions ("Mission1".."Mission3": the not-done mark "acc",
		// the text "detail2" and a button that sends JumpMission with itself).
		var missions = Child(results, "missionInfo", "MissionInfoUI").GetComponent<MissionInfoUI>();
		var rows = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			rows[i] = Child(missions.gameObject, "Mission" + (i + 1));
			Child(rows[i], "acc", "UISprite");
			Child(rows[i], "detail2", "UILabel");
			ButtonTo(Child(rows[i], "jump"), missions.gameObject, "JumpMission");
		}
		missions.mission1 = rows[0];
		missions.mission2 = rows[1];
		missions.mission3 = rows[2];
		// The mission completion toast holder (MissionCompleteTipUI, always there) and its toast prefab with its "detail" label.
		var missionTip = Child(Panel(uiManager, "PanelAnchor"), "MissionCompleteTipUI", "MissionCompleteTipUI");
		var tipPrefab = Root("MissionCompleteTip");
		Child(tipPrefab, "detail", "UILabel");
		EngineHost.RegisterPrefab("UI/MissionCompleteTip", tipPrefab);
		missionTip.GetComponent<MissionCompleteTipUI>().MissionCompleteTip = tipPrefab;

		// The achievement list's row prefab (AchievementUI.item): AchievementListItem with its labels and sprites.
		var row = Root("AchievementListItem", "AchievementListItem");
		foreach (var label in new[] { "nameLabel", "progressLabel", "rewardLabel" }) Child(row, label, "UILabel");
		foreach (var sprite in new[] { "completeSp", "backgroundSprite" }) Child(row, sprite, "UISprite");
		EngineHost.RegisterPrefab("UI/AchievementListItem", row);
		ui.achievementUI.item = row;
		// The milestone rewards: six buttons "item_1".."item_6" (UIButtonMessage onGetReward with the button), each with its
		// "can claim" shine and its "claimed" mark.
		var rewardUI = ui.achieveRewardUI;
		var milestones = Child(rewardUI.gameObject, "rewardParent");
		for (int i = 1; i <= 6; i++)
		{
			var item = Child(milestones, "item_" + i);
			Child(item, "shineSp", "UISprite");
			Child(item, "gotRewardSp", "UISprite");
			ButtonTo(item, rewardUI.gameObject, "onGetReward");
		}
		rewardUI.rewardParent = milestones.transform;
		// The achievement toast: its "explainLabel"; it slides in, stays, slides out, and the end of the slide out hides it
		// (UIManager.onAchieveTipHideOver), which lets the next toast show.
		var toast = ui.achieveCompleteTip;
		Child(toast, "explainLabel", "UILabel");
		var slideIn = toast.AddComponent<TweenPosition>();
		slideIn.from = new Vector3(0f, 400f, 0f);
		slideIn.to = new Vector3(0f, 250f, 0f);
		slideIn.duration = 0.5f;
		slideIn.enabled = false;
		var slideOut = toast.AddComponent<TweenPosition>();
		slideOut.from = slideIn.to;
		slideOut.to = slideIn.from;
		slideOut.delay = 2f;
		slideOut.duration = 0.5f;
		slideOut.enabled = false;
		slideOut.onFinished.Add(new EventDelegate(ui, "onAchieveTipHideOver"));
	}

	// A button whose UIButtonMessage sends message (with the button) to target.
	static void ButtonTo(GameObject button, GameObject target, string message)
	{
		var msg = button.AddComponent<UIButtonMessage>();
		msg.target = target;
		msg.functionName = message;
	}
}
