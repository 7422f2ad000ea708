using UnityEngine;

// Scene 1's parts for jewel event, daily challenge, pearl shop (jewel): what the scene file would hold beyond each panel's own script.
public static partial class Scenes
{
	static void BuildJewelParts(Component uiManager)
	{
	}
}
