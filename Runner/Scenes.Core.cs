using UnityEngine;

// Scene 1's parts for the run: player, roads, camera (core-gameplay): what the scene file would hold beyond each panel's own script.
public static partial class Scenes
{
	static void BuildCoreParts()
	{
	}
}
