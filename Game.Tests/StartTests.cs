using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void LoadingScreenLoadsTheGameScene()
	{
		Boot();
		Assert.Equal(1, EngineHost.LoadedLevel);
		Assert.NotNull(GameObject.Find("UI Root (2D)"));
		Assert.Null(GameObject.Find("LoadingUI"));
	}
}
