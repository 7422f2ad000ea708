using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The engine stand-in is one static world: tests run one at a time, each on a fresh boot of the
// game through the start's own scene builders, with its own saved-data folder.
public abstract class GameTest : IDisposable
{
	protected GameTest()
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		Environment.SetEnvironmentVariable("PLAYER_DATA_DIR", dir);
		EngineHost.Reset();
		EngineHost.ReloadPrefs();
	}

	// Boots as the start does: scene 0, which loads scene 1, then the given seconds of frames.
	protected static void Boot(float seconds = 3)
	{
		Scenes.Boot();
		EngineHost.RunSeconds(seconds);
	}

	// A run from the main menu, as a player starts one (past the guide and the intro unless asked).
	protected static void StartRun(bool guide = false, bool intro = false)
	{
		if (!guide) PlayerPrefs.SetInt("isGuide", 1);
		Boot();
		AssetManager.self.isShowStartScene = intro;
		Run("click MainUI OnMainPlay");
		Run("click MainUI OnPlay");
	}

	// One typed command of the start (see Runner/Commands.cs).
	protected static void Run(string command)
	{
		Commands.Run(command, TextWriter.Null);
	}

	// What the game logs (the phone's calls among it) while the action runs.
	protected static string Log(Action action)
	{
		var old = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try { action(); }
		finally { Console.SetOut(old); }
		return log.ToString();
	}

	public void Dispose()
	{
		EngineHost.Reset();
	}
}
