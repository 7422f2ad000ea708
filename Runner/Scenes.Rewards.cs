using UnityEngine;

// Scene 1's parts for daily rewards, lottery, red packets, cards, gift offers (rewards-offers): what the scene file would hold beyond each panel's own script.
public static partial class Scenes
{
	static void BuildRewardsParts(Component uiManager)
	{
	}
}
