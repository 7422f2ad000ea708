using System.IO;
using UnityEngine;
using Xunit;

// Results, revive, missions, experience, local ranks, achievements and honor (ui-results). Runs start from the main menu as
// a player starts them and end as the run ends them (PlayerControl.SetDead, then its die animation calls ShowPreDieUI);
// the server's switches reach the game through AldeniaSDK's callback, as the phone gives them.
public class ResultsTests : GameTest
{
	static void Run(string command) => Commands.Run(command, TextWriter.Null);

	static AldeniaSDK Sdk => PlatformSDKManager.instance.aldeniaSdk;

	static bool Shown(GameObject go) => go.activeInHierarchy;

	// Boots past the guide and starts a run from the main menu (without the intro cut-scene: the scene's AssetManager setting).
	static void StartRun(float seconds = 3f)
	{
		PlayerPrefs.SetInt("isGuide", 1);
		Boot();
		AssetManager.self.isShowStartScene = false;
		PlayOn(seconds);
	}

	// From the main menu: play, and run for a while.
	static void PlayOn(float seconds)
	{
		Run("click MainUI OnMainPlay");
		Run("click MainUI OnPlay");
		EngineHost.RunSeconds(seconds);
	}

	// The runner dies as an obstacle kills it; after the die animation the run shows what comes after death.
	static void Die()
	{
		PlayerControl.self.SetDead(DeadMode.Dead);
		EngineHost.RunSeconds(2.5f);
	}

	// From the revive screen to the results screen, and the board's count-up.
	static void CloseReviveScreen()
	{
		Run("click RescurrectionUI OnClose");
		EngineHost.RunSeconds(2f);
	}

	static BearUIInf Game => BearUIManager.getInstance().mInf;

	static string Package(string param) => "{\"status\":1,\"param\":{" + param + "},\"charge\":[0,0]}";

	[Fact]
	public void TheResultsScreenGrantsTheRunsCoinsWithTheLifeBonusAndRanksAndCountsTheRun()
	{
		PlayerPrefs.SetInt("curLife0", 3); // three lives: +10% coins
		StartRun();
		Die();
		int before = PlayerData.Coin;
		int coins = Game.GetPlayCoin(), distance = Mathf.FloorToInt(Game.GetGameDistance()), score = Mathf.FloorToInt(Game.GetGameScore());
		Assert.True(coins > 0);
		CloseReviveScreen();
		Assert.True(Shown(UIManager.self.ScoreCountUI));
		string board = Commands.Screen("ScoreCountUI/ScoreBoard");
		int bonus = Mathf.FloorToInt(coins * 1.1f);
		Assert.Contains("ScoreBoard/coin: \"" + bonus + "\"", board);
		Assert.Contains("ScoreBoard/distance: \"" + distance + "M\"", board);
		Assert.Contains("ScoreBoard/score: \"" + score + "\"", board);
		Assert.Contains("ScoreBoard/coinAddLabel: \"加成+" + (bonus - coins) + "\"", board);
		// The box's coins come on top (its first reward).
		int boxCoins = int.Parse(ScoreCountPanel.self.rewardLabels[0].text.Substring(1));
		Assert.Equal(before + bonus + boxCoins, PlayerData.Coin);
		Assert.Equal("0_" + PetManager.self.PetId + "_" + score + "_" + System.DateTime.Now.Day, PlayerPrefs.GetString("rank1"));
		Assert.Equal(distance, PlayerPrefs.GetInt("roleExp0"));
		Assert.Equal(distance, AchievementManager.self.achieveData.totalDistance);
		Assert.Equal(coins, PlayerPrefs.GetInt("achieve_totalCollectCoin"));
	}

	[Fact]
	public void TheFirstReviveIsFreeThenEachCostsTenDiamonds()
	{
		PlayerPrefs.SetInt("curLife0", 2);
		StartRun();
		Die();
		Assert.True(Shown(UIManager.self.RescurrectionUI));
		Assert.True(Shown(ResurrectionUI.self.continueLabel)); // "continue" in place of the price
		Run("click RescurrectionUI OnSave");
		Assert.Equal(GameState.Running, Master.gameState);
		Assert.False(Shown(UIManager.self.RescurrectionUI));
		Assert.Equal(0, PlayerPrefs.GetInt("isFirstTimeFreeResurrection"));
		Assert.Equal(20, PlayerData.Diamond);

		EngineHost.RunSeconds(4f); // past the revive's invincibility
		Die();
		Assert.False(Shown(ResurrectionUI.self.continueLabel));
		Assert.Contains("resurrectPrice: \"10\"", Commands.Screen("RescurrectionUI"));
		Run("click RescurrectionUI OnSave");
		Assert.Equal(GameState.Running, Master.gameState);
		Assert.Equal(10, PlayerData.Diamond);
		Assert.Equal(2, PlayerData.self.susuivalCount);
	}
}
