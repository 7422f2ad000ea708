using UnityEngine;

// Scene 1's parts for VIP screens (vip-testing): what the scene file would hold beyond each panel's own script.
public static partial class Scenes
{
	static void BuildVipParts(Component uiManager)
	{
	}
}
