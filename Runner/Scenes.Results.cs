using UnityEngine;

// Scene 1's parts for results, revive, missions, achievements (ui-results): what the scene file would hold beyond each panel's own script.
public static partial class Scenes
{
	static void BuildResultsParts(Component uiManager)
	{
	}
}
