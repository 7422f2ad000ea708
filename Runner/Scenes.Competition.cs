using UnityEngine;

// Scene 1's parts for competition, challenge and PK, ranks, death relay: what the scene file would hold beyond each panel's own script.
public static partial class Scenes
{
	static void BuildCompetitionParts(Component uiManager)
	{
		// The 360 rank mode's prop allowances (read through Rank360PropInfo.self by StartGameUI, PropManager, GameRunUI, BearGameInfimpl).
		Root("Rank360PropInfo", "Rank360PropInfo");

		// The challenge rank panel's list (ChallengeListViewGroup builds the rows and runs ChallengeUI's settle countdown).
		Child(Panel(uiManager, "challengeUI"), "ListViewGroup", "ChallengeListViewGroup");

		// The leaderboard: the player's own row and the list, whose row prefab shows a rank too (userRank ticked).
		var rankPanel = Panel(uiManager, "RankPanelUI");
		var myRank = Child(rankPanel, "myRank", "ListViewItem");
		Set(Get(myRank, "ListViewItem"), "userRank", true);
		Set(Get(rankPanel, "RankPanel"), "myRank", myRank);
		var listView = Child(rankPanel, "listView", "ListViewGroup");
		var rankRow = Root("RankItem", "ListViewItem"); // the row prefab
		Set(Get(rankRow, "ListViewItem"), "userRank", true);
		EngineHost.RegisterPrefab("UI/RankItem", rankRow);
		Set(Get(listView, "ListViewGroup"), "itemPrefab", rankRow);
		Set(Get(rankPanel, "RankPanel"), "listView", listView);

		// The PK screen's rival portraits that spin while matching: enemyIG/Image1..Image3.
		var vsUI = Panel(uiManager, "vsUI");
		var enemyIG = Child(vsUI, "enemyIG");
		for (int i = 1; i <= 3; i++) Child(enemyIG, "Image" + i, "ImageLoader");
		Set(Get(vsUI, "VsUI"), "enemyIG", enemyIG);

		// The single PK buttons: each sits in its group (GroupCoin1 ...) and sends OnEnterClick with itself to the panel.
		var single = Panel(uiManager, "singleChoseUI");
		foreach (var group in new[] { "GroupCoin1", "GroupCoin2", "GroupDiamond1", "GroupDiamond2" })
			MessageButton(Child(single, group), "Button", single, "OnEnterClick");

		// The death relay's role buttons "1".."9" (named by role id, each sends OnClickRole with itself) and their highlights.
		var relay = Panel(uiManager, "DeathRelayPanleUI");
		var roles = Child(relay, "Roles");
		var highlights = Child(relay, "Highlights");
		var highlightGO = new GameObject[9];
		for (int id = 1; id <= 9; id++)
		{
			MessageButton(roles, id.ToString(), relay, "OnClickRole");
			highlightGO[id - 1] = Child(highlights, id.ToString());
		}
		Set(Get(relay, "DeathrelayUI"), "highlightGO", highlightGO);
	}
}
