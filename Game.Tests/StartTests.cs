using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void BootShowsTheMainMenuWithCoinsAndTheDailyReward()
	{
		Boot();
		Assert.Equal(1, EngineHost.LoadedLevel);
		Assert.Null(Object.FindObjectOfType(typeof(LoadingUI)));
		string screen = Commands.Screen("");
		Assert.Contains("MainUI/BuyCoinPanel/coin: \"1000\"", screen);
		Assert.Contains("MainUI/BuyCoinPanel/diamond: \"20\"", screen);
		Assert.True(UIManager.self.sevenDayRewardUI.gameObject.activeInHierarchy);
	}

	[Fact]
	public void ASecondStartReadsTheSavedCoinsBack()
	{
		Boot();
		PlayerData.self.AddCoin(500);
		Run("quit");
		EngineHost.Reset();
		EngineHost.ReloadPrefs();
		Boot();
		Assert.Contains("MainUI/BuyCoinPanel/coin: \"1500\"", Commands.Screen("MainUI"));
	}
}
