using System.Collections.Generic;
using UnityEngine;

// Scene 1's parts for DorleRo modules and the task exchange: what the scene file would hold beyond each panel's own script.
public static partial class Scenes
{
	static void BuildDorleRoParts(Component uiManager)
	{
		// The object the phone's Java side sends charge results to ("handleResult"), where the task module listens.
		Root("JavaInterface");

		// The task-exchange module's page under the panel anchor (DorleRoInf.ShowPanel finds it there by name), hidden until shown.
		var anchor = Panel(uiManager, "MainUI").transform.parent.gameObject;
		var page = HiddenChild(anchor, "LTTaskExchangeUI", "LTTaskExchangeUI");
		var ui = Get(page, "LTTaskExchangeUI");
		Set(ui, "labTime", Child(Child(page, "TimeRow"), "labTime", "UILabel")); // the time label sits in its own row, which a window without limit hides
		Set(ui, "mScrollContent", Child(Child(page, "TaskScroll"), "Grid", "UIGrid")); // the task rows' grid
		Set(ui, "itemTaskTemplate", HiddenChild(page, "itemTaskTemplate", "LTTaskItemUI")); // the task row template, copied once a task
		var exchanges = new List<LTExchangeItemUI>(); // three exchange slots, as the page's art has them
		var slots = Child(page, "Exchanges");
		for (int i = 0; i < 3; i++) exchanges.Add((LTExchangeItemUI)Get(Child(slots, "Exchange_" + i, "LTExchangeItemUI"), "LTExchangeItemUI"));
		Set(ui, "mExchanges", exchanges);
		Set(ui, "rlDesc", HiddenChild(page, "rlDesc")); // the rules overlay, shown by its button
		Set(ui, "rlReal", HiddenChild(page, "rlReal")); // the real-prize overlay, shown by its button
	}

	// A child that starts inactive: its scripts wake when it is first shown.
	static GameObject HiddenChild(GameObject parent, string name, params string[] scripts)
	{
		var go = new GameObject(name);
		go.SetActive(false);
		go.transform.parent = parent.transform;
		foreach (var s in scripts) Add(go, s);
		return go;
	}
}
