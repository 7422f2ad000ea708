using UnityEngine;

// Scene 1's parts for main menu, run HUD, pause, props, drop boxes (ui-menu): what the scene file would hold beyond each panel's own script.
public static partial class Scenes
{
	static void BuildMenuParts(Component uiManager)
	{
		// The main menu's coin and diamond bar (a scene-only panel).
		Child(Panel(uiManager, "MainUI"), "BuyCoinPanel", "BuyCoinPanel");
	}
}
