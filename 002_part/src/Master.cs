using UnityEngine;

/// <summary>
/// The run's global state and mode, read and set by every part of the game. The pre* copies hold
/// what was active before a shop, pause or special mode took over, so it can be restored.
/// </summary>
public static class Master
{
	public static GameState gameState = GameState.Start;
	public static GameState preGameState = GameState.Start;

	public static GameMode gameMode = GameMode.None;
	public static GameMode preGameMode = GameMode.None;
}
