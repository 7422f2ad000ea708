using System.IO;
using UnityEngine;
using Xunit;

// The run (001/002): started from the main menu as a player starts it, driven by swipes and keys, with the game's own
// pickups and obstacles placed in the runner's way where a road prefab would hold them.
public class CoreTests : GameTest
{
	static void Run(string line) => Commands.Run(line, TextWriter.Null);

	static PlayerControl Player => PlayerControl.self;

	// Boots and starts a run from the main menu, as a player does: past the guide unless asked for, and without the intro
	// cut-scene unless asked for (the scene's AssetManager.isShowStartScene; without it MainUI starts the run at once).
	static void StartRun(bool guide = false, bool intro = false)
	{
		if (!guide) PlayerPrefs.SetInt("isGuide", 1);
		Boot();
		AssetManager.self.isShowStartScene = intro;
		Run("click MainUI OnMainPlay");
		Run("click MainUI OnPlay");
	}

	// The game's component on an object with a trigger (or solid) box, 'ahead' units before the runner on its lane, on the
	// current road piece, as a road prefab holds it; 'setup' sets its inspector values before it wakes.
	static T InTheWay<T>(float ahead, bool trigger = true, System.Action<T> setup = null) where T : Component
	{
		var go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		var script = go.AddComponent<T>();
		setup?.Invoke(script);
		var box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(0.8f, 2f, 1f);
		box.center = new Vector3(0f, 1f, 0f);
		box.isTrigger = trigger;
		go.transform.parent = MapManager.self.curMap.transform;
		go.transform.position = Player.transform.position + Player.transform.forward * ahead - new Vector3(0f, Player.transform.position.y, 0f);
		go.SetActive(true);
		return script;
	}

	// An obstacle of the road: a solid box with that tag.
	static GameObject Obstacle(string tag, float ahead)
	{
		var go = InTheWay<BoxCollider>(ahead, false).gameObject;
		go.tag = tag;
		return go;
	}

	[Fact]
	public void PlayStartsTheRunOnTheStartPieceWithTheNextRoadAtItsExit()
	{
		StartRun();
		var map = MapManager.self;
		Assert.Equal("startScene", map.curMap.name);
		Assert.StartsWith("Road_1_", map.nextMap.name);
		Assert.Equal(map.curMap.GetComponent<MapNode>().EndPoint.position, map.nextMap.GetComponent<MapNode>().StartPoint.position);
		Assert.NotNull(Player.role.GetComponent<ModelControl>());
		Assert.Equal(RoleManager.self.CurLifes[RoleManager.self.roleId], Player.life);
		Assert.Equal(GameState.Running, Master.gameState);
		Assert.True(UIManager.self.GameRunUI.activeInHierarchy);
	}

	[Fact]
	public void TheIntroEndsInARunningGameWithTheRunScreen()
	{
		StartRun(intro: true);
		EngineHost.RunSeconds(9f);
		Assert.NotEqual(GameState.Running, Master.gameState);
		Assert.Equal(Vector3.zero, Player.transform.position);
		EngineHost.RunSeconds(1f);
		Assert.Equal(GameState.Running, Master.gameState);
		Assert.True(UIManager.self.GameRunUI.activeInHierarchy);
		Assert.True(Player.transform.position.z > 0f);
	}

	[Fact]
	public void SwipesAndKeysChangeLaneJumpAndSlide()
	{
		StartRun();
		EngineHost.RunSeconds(0.5f);
		Run("swipe left");
		EngineHost.RunSeconds(0.5f);
		Assert.Equal(-1, Player.curPath);
		Assert.Equal(-Player.MaxShift, Player.transform.position.x, 3);
		Run("key D");
		EngineHost.RunSeconds(0.5f);
		Assert.Equal(0, Player.curPath);
		Assert.Equal(0f, Player.transform.position.x, 3);
		Run("swipe up");
		Assert.True(Player.isJump);
		Assert.True(Player.transform.position.y > 0.5f);
		EngineHost.RunSeconds(1.5f);
		Assert.False(Player.isJump);
		Run("swipe down");
		Assert.True(Player.isSlide);
	}

	[Fact]
	public void ADoubleTapPutsOnAHelmetFromTheStock()
	{
		StartRun();
		PropManager.self.AddPropNum(PropType.Safe_Helmet, 1);
		int stock = PropManager.self.GetPropNum(PropType.Safe_Helmet);
		EngineHost.QueueTap(new Vector2(640, 360));
		EngineHost.QueueTap(new Vector2(640, 360));
		EngineHost.RunFrames(4);
		Assert.True(PropManager.self.isHelmet);
		Assert.Equal(stock - 1, PropManager.self.GetPropNum(PropType.Safe_Helmet));
	}

	[Fact]
	public void RunningGrowsScoreAndDistanceOnTheRunScreen()
	{
		StartRun();
		EngineHost.RunSeconds(2f);
		float distance = Player.Distance, score = Player.Score;
		Assert.True(distance > 0f);
		// 0.08 m and 0.16 points a unit run forward.
		Assert.Equal(2f * distance, score, 1);
		Assert.Equal(Player.transform.position.z * 0.08f, distance, 0);
		// The run screen shows the score as of its Update, before this frame's run.
		var shown = System.Text.RegularExpressions.Regex.Match(Commands.Screen("GameRunUI"), "GameRunUI/score: \"(\\d+)\"");
		Assert.InRange(int.Parse(shown.Groups[1].Value), score - 5f, score);
	}

	[Fact]
	public void ARunnerStuckAgainstAWallDies()
	{
		StartRun();
		EngineHost.RunSeconds(0.5f);
		Obstacle("Untagged", 10f);
		EngineHost.RunSeconds(0.5f);
		Assert.Equal(GameState.Die, Master.gameState);
		Assert.Equal(0, Player.life);
	}

	[Fact]
	public void EnteringARoadStreamsTheNextOneAtItsExitAndPoolsTheOldOne()
	{
		StartRun();
		var first = MapManager.self.nextMap;
		EngineHost.RunSeconds(6.5f);
		var map = MapManager.self;
		Assert.Equal(2, map.getPassedMapCount());
		Assert.NotSame(first, map.curMap);
		Assert.Same(first, map.preMap);
		Assert.Equal(map.curMap.GetComponent<MapNode>().EndPoint.position, map.nextMap.GetComponent<MapNode>().StartPoint.position);
		// The start piece was retired (destroyed: it is not pooled); the road's speed comes from the theme's table.
		Assert.Null(GameObject.Find("startScene"));
		Assert.InRange(Player.curSpeed, 200f, 210f);
	}

	[Fact]
	public void AtTheEndOfTheThemesTableTheRoadsOfTheNextThemeAreLoadedAndFollow()
	{
		StartRun();
		// The theme's table is used up: the next piece is the scene-change road, whose trigger loads theme 2's roads.
		MapRandom.self.SceneMapId = MapRandom.self.mapIndexTable1.GetLength(0);
		EngineHost.RunSeconds(2.5f);
		Assert.Equal("SceneTranslate_1_1", MapManager.self.nextMap.name.Substring(0, "SceneTranslate_1_1".Length));
		EngineHost.RunSeconds(9f);
		Assert.Equal(2, MapManager.self.themeId);
		Assert.StartsWith("Road_2_", MapManager.self.nextMap.name);
		Assert.True(AssetManager.self.dicArrys[1].ContainsKey("Road_2_1"));
		Assert.False(AssetManager.self.dicArrys[0].ContainsKey("Road_1_1") && AssetManager.self.dicArrys[0]["Road_1_1"].Count > 0);
	}

	[Fact]
	public void ACoinInTheWayAddsACoinAndScoreAndTwoWithDoubleCoins()
	{
		StartRun();
		EngineHost.RunSeconds(0.5f);
		var coin = AssetManager.self.GetCoin();
		coin.transform.position = Player.transform.position + new Vector3(0f, 0f, 20f);
		EngineHost.RunSeconds(0.3f);
		Assert.Equal(1, Player.PlayCoin);
		Assert.False(coin.activeSelf);
		PropManager.self.isDoubleCoin = true;
		coin = AssetManager.self.GetCoin();
		coin.transform.position = Player.transform.position + new Vector3(0f, 0f, 20f);
		EngineHost.RunSeconds(0.3f);
		Assert.Equal(3, Player.PlayCoin);
	}

	[Fact]
	public void TheMagnetPullsACoinFromAnotherLane()
	{
		StartRun();
		EngineHost.RunSeconds(0.5f);
		var aside = AssetManager.self.GetCoin();
		aside.transform.position = Player.transform.position + new Vector3(Player.MaxShift, 3f, 30f);
		EngineHost.RunSeconds(0.5f);
		Assert.Equal(0, Player.PlayCoin);
		InTheWay<MagnetItem>(10f, setup: m => m.isRandom = false);
		EngineHost.RunSeconds(0.2f);
		Assert.True(PropManager.self.isMagnet);
		var pulled = AssetManager.self.GetCoin();
		pulled.transform.position = Player.transform.position + new Vector3(Player.MaxShift, 3f, 60f);
		EngineHost.RunSeconds(1f);
		Assert.Equal(1, Player.PlayCoin);
	}

	[Fact]
	public void FruitInTheWayAddsItsScoreOrALife()
	{
		PlayerPrefs.SetInt("roleLevel0", 3); // a strawberry gives a life below the role's level
		StartRun();
		EngineHost.RunSeconds(0.5f);
		float score = Player.Score;
		Object.Instantiate(AssetManager.self.pineapplePrefab, Player.transform.position + new Vector3(0f, 1f, 20f), Quaternion.identity);
		EngineHost.RunSeconds(0.2f);
		Assert.True(Player.Score >= score + 500f);
		int life = RoleManager.self.CurLifes[RoleManager.self.roleId];
		Object.Instantiate(AssetManager.self.strawberryPrefabNew, Player.transform.position + new Vector3(0f, 1f, 20f), Quaternion.identity);
		EngineHost.RunSeconds(0.2f);
		Assert.Equal(life + 1, RoleManager.self.CurLifes[RoleManager.self.roleId]);
	}
}
