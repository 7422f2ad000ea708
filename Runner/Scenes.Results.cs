using UnityEngine;

// Scene 1's parts for results, revive, missions, achievements: what the scene file would hold beyond each panel's own script.
public static partial class Scenes
{
	static void BuildResultsParts(Component uiManager)
	{
		var ui = (UIManager)uiManager;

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

		// The revive screen's groups: the usual look (Objs_Normal) with its score, buttons and "more lives" tip; the revive button
		// holds its price (label1 with the price, label2, the diamond) or, for the free revive, "continue"; the award group.
		var revive = ui.RescurrectionUI.GetComponent<ResurrectionUI>();
		var normal = Child(ui.RescurrectionUI, "Objs_Normal");
		revive.Objs_Normal = normal;
		revive.score_Normal = In<UILabel>(normal, "score_Normal");
		revive.scoreTxt_Normal = Child(normal, "scoreTxt_Normal");
		revive.upBtn_Normal = Child(normal, "upBtn_Normal");
		revive.upTip_Normal = Child(normal, "upTip_Normal");
		revive.levelTipGroup_Normal = Child(normal, "levelTipGroup_Normal");
		revive.levelTipLabel_Noraml = In<UILabel>(revive.levelTipGroup_Normal, "levelTipLabel_Noraml");
		var save = revive.saveBtn_Normal = Child(normal, "saveBtn_Normal");
		revive.label1 = Child(save, "label1");
		revive.resurrectPrice = In<UILabel>(revive.label1, "resurrectPrice");
		revive.label2 = Child(save, "label2");
		revive.diamondSprite = Child(save, "diamondSprite");
		revive.continueLabel = Child(save, "continueLabel");
		revive.awardLabelGroup = Child(ui.RescurrectionUI, "awardLabelGroup");
		revive.awardNameLabel = In<UILabel>(revive.awardLabelGroup, "awardNameLabel");
		revive.awardDisLabel = In<UILabel>(revive.awardLabelGroup, "awardDisLabel");

		// The honor screen's groups: the cost (coins, honor), the level bar, the two shortfall prompts, and the advance reveal
		// (scaled in by its TweenScale) with the medal won.
		var honor = ui.HonorUPanelUI.GetComponent<HonorUI>();
		honor.costInfo = Child(ui.HonorUPanelUI, "costInfo");
		honor.costCoinLabel = In<UILabel>(honor.costInfo, "costCoinLabel");
		honor.costCumulationPointLable = In<UILabel>(honor.costInfo, "costCumulationPointLable");
		honor.progress = Child(ui.HonorUPanelUI, "progress");
		honor.progressSprite = In<UISprite>(honor.progress, "progressSprite");
		honor.progressLevel = In<UILabel>(honor.progress, "progressLevel");
		honor.lackCoinUI = Child(ui.HonorUPanelUI, "lackCoinUI");
		honor.lackCoinLabel = In<UILabel>(honor.lackCoinUI, "lackCoinLabel");
		honor.lackCumulationUI = Child(ui.HonorUPanelUI, "lackCumulationUI");
		honor.advanceShowUI = Child(ui.HonorUPanelUI, "advanceShowUI");
		honor.advanceShowUITScale = honor.advanceShowUI.AddComponent<TweenScale>();
		honor.advanceShowUITScale.enabled = false;
		honor.showUIRanktitle = In<UILabel>(honor.advanceShowUI, "showUIRanktitle");
		honor.showUIRank = In<UILabel>(honor.advanceShowUI, "showUIRank");
		honor.showUIEffectDes = In<UILabel>(honor.advanceShowUI, "showUIEffectDes");
		honor.showHonorSprite = In<UISprite>(honor.advanceShowUI, "showHonorSprite");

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

	// A child carrying a widget (or other component) of type T.
	static T In<T>(GameObject parent, string name) where T : Component
	{
		return Child(parent, name).AddComponent<T>();
	}
}
