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

	// A run from the main menu, as a player starts one (past the guide and the intro, and without the start piece's
	// automatic flight on the new player's start flyer, unless asked); 'roads': theme 1's table names these road pieces
	// first (fixed rows, as its rows can be).
	protected static void StartRun(bool guide = false, bool intro = false, bool flight = false, int[] roads = null)
	{
		if (!guide) PlayerPrefs.SetInt("isGuide", 1);
		Boot();
		AssetManager.self.isShowStartScene = intro;
		PropManager.self.isFlyAuto = flight;
		for (int row = 0; roads != null && row < roads.Length; row++)
		{
			MapRandom.self.mapIndexTable1[row, 0] = 0;
			MapRandom.self.mapIndexTable1[row, 1] = roads[row];
		}
		Run("click MainUI OnMainPlay");
		Run("click MainUI OnPlay");
	}

	// Runs the given seconds as a player who dodges the obstacle of each road piece on the runner's lane, with the start's
	// swipes: over a mole, under a bar, and round a wall (or round anything while the run takes no jump or slide), then
	// back to the middle lane; stops early once 'until' holds.
	protected static void RunDodging(float seconds, Func<bool> until = null)
	{
		Transform dodged = null;
		var last = PlayerControl.self.transform.position;
		for (float end = Time.time + seconds; Time.time < end && (until == null || !until()); )
		{
			var runner = PlayerControl.self;
			float pace = Vector3.Distance(last, runner.transform.position) / Time.deltaTime;
			last = runner.transform.position;
			if (dodged != null && runner.curPath != 0 && dodged.InverseTransformPoint(last).z > 10f)
				Run("swipe " + (runner.curPath > 0 ? "left" : "right")); // back to the middle lane past it
			foreach (var map in new[] { MapManager.self.curMap, MapManager.self.nextMap })
			for (int child = 0; map != null && child < map.transform.childCount; child++)
			{
				var obstacle = map.transform.GetChild(child);
				if (obstacle.name != "obstacle" || obstacle == dodged || !obstacle.gameObject.activeInHierarchy) continue;
				var at = obstacle.InverseTransformPoint(runner.transform.position);
				string tag = obstacle.GetChild(0).tag;
				bool round = tag == "Dead_zhuangtou" || (Master.gameMode != GameMode.Normal && Master.gameMode != GameMode.Baozou);
				if (at.z < 0f && at.z > -pace * 0.5f && Mathf.Abs(at.x) < 5f)
				{
					dodged = obstacle;
					Run("swipe " + (!round ? (tag == "Dead_dishu" ? "up" : "down") : runner.curPath < 1 ? "right" : "left"));
				}
			}
			EngineHost.RunFrames(1);
		}
	}

	// Runs on without a dodge until the road's obstacle ends the run and the revive screen shows (a minute and a half at most:
	// a titan's slow ride can take most of it).
	protected static void RunIntoTheRoad()
	{
		for (int second = 0; second < 90 && !UIManager.self.RescurrectionUI.activeSelf; second++) EngineHost.RunSeconds(1f);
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

	// A test fails when the game logged an exception it does not expect (one it expects, it takes out of the list).
	public void Dispose()
	{
		var thrown = EngineHost.Exceptions.ToArray();
		EngineHost.Reset();
		Assert.Empty(thrown);
	}
}
