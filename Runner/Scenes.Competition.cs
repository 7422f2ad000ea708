using UnityEngine;

// Scene 1's parts for competition, challenge and PK, ranks, death relay (competition-pk-rank): what the scene file would hold beyond each panel's own script.
public static partial class Scenes
{
	static void BuildCompetitionParts(Component uiManager)
	{
	}
}
