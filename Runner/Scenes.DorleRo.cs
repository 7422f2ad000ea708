using UnityEngine;

// Scene 1's parts for DorleRo modules and the task exchange (dorlero-task): what the scene file would hold beyond each panel's own script.
public static partial class Scenes
{
	static void BuildDorleRoParts(Component uiManager)
	{
	}
}
