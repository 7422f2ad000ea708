using System.IO;
using UnityEngine;
using Xunit;

public class ResultsTests : GameTest
{
	static void Run(string command) => Commands.Run(command, TextWriter.Null);

	[Fact]
	public void Scratch()
	{
		PlayerPrefs.SetInt("isGuide", 1);
		Boot();
		AssetManager.self.isShowStartScene = false;
		Run("click MainUI OnMainPlay");
		Run("click MainUI OnPlay");
		EngineHost.RunSeconds(3f);
		PlayerControl.self.SetDead(DeadMode.Dead);
		EngineHost.RunSeconds(2.5f);
		System.Console.WriteLine("SCREEN1\n" + Commands.Screen("RescurrectionUI"));
		Run("click RescurrectionUI OnClose");
		EngineHost.RunSeconds(5f);
		System.Console.WriteLine("SCREEN2\n" + Commands.Screen(""));
		Run("click ScoreCountUI OnClose");
		EngineHost.RunSeconds(1f);
		System.Console.WriteLine("SCREEN3\n" + Commands.Screen(""));
	}
}
