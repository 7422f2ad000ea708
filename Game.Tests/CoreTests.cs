using System.IO;
using UnityEngine;
using Xunit;

// The run (001/002): started from the main menu as a player starts it, driven by swipes and keys, with the game's own
// pickups and obstacles placed in the runner's way where a road prefab would hold them.
public class CoreTests : GameTest
{

	static PlayerControl Player => PlayerControl.self;

	// The game's component on an object with a trigger (or solid) box, 'ahead' units before the runner on its lane, on the
	// current road piece, as a road prefab holds it; 'setup' sets its inspector values before it wakes.
	static T InTheWay<T>(float ahead, bool trigger = true, System.Action<T> setup = null) where T : Component
	{
		var go = new GameObject(typeof(T).Name);
		go.SetActive(false);
		var script = go.AddComponent<T>();
		setup?.Invoke(script);
		var box = script as BoxCollider ?? go.AddComponent<BoxCollider>();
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
		StartRun(roads: new[] { 0 }); // its wall on the left lane, passed on the middle one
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
	public void ADoubleTapPutsOnAHelmetFromTheStockOrAsksToBuyOne()
	{
		StartRun();
		Assert.Equal(0, PropManager.self.GetPropNum(PropType.Safe_Helmet));
		Run("tap");
		Run("tap");
		Assert.False(PropManager.self.isHelmet);
		Assert.Contains("请购买安全帽", Commands.Screen("SDKLinkUI"));
		EngineHost.RunSeconds(1f);
		PropManager.self.AddPropNum(PropType.Safe_Helmet, 1);
		int stock = PropManager.self.GetPropNum(PropType.Safe_Helmet);
		Run("tap");
		Run("tap");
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
		// Past 500 m the distance banner shows the mark, then slides away with its text.
		Player.Distance = 501f;
		EngineHost.RunFrames(2);
		Assert.Contains("distancePanel/distanceLabel: \"500米\"", Commands.Screen("GameRunUI"));
		EngineHost.RunSeconds(2.5f);
		Assert.DoesNotContain("distanceLabel", Commands.Screen("GameRunUI"));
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
		StartRun(roads: new[] { 0, 7 }); // a wall on the left lane, a mole on the right: the middle lane is clear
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
		StartRun(roads: new[] { 0 }); // its wall on the left lane, passed on the middle one
		// The theme's table is used up: the next piece is the scene-change road, whose trigger loads theme 2's roads.
		MapRandom.self.SceneMapId = MapRandom.self.mapIndexTable1.GetLength(0);
		EngineHost.RunSeconds(2.5f);
		Assert.Equal("SceneTranslate_1_1", MapManager.self.nextMap.name.Substring(0, "SceneTranslate_1_1".Length));
		EngineHost.RunSeconds(9f);
		Assert.Equal(2, MapManager.self.themeId);
		Assert.StartsWith("Road_2_", MapManager.self.nextMap.name);
		Assert.True(AssetManager.self.dicArrys[1].ContainsKey("Road_2_1"));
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
		// Both are pulled in: the one ahead and the one passed by, still within 100 units.
		Assert.Equal(2, Player.PlayCoin);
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

	[Fact]
	public void EveryFruitPickedUpFliesToTheScoreAndIsGone()
	{
		StartRun();
		EngineHost.RunSeconds(0.5f);
		for (int i = 0; i < 3; i++)
		{
			float score = Player.Score;
			var fruit = Object.Instantiate(AssetManager.self.pineapplePrefab, Player.transform.position + new Vector3(0f, 1f, 20f), Quaternion.identity) as GameObject;
			EngineHost.RunSeconds(0.2f);
			Assert.True(Player.Score >= score + 500f);
			Assert.False(fruit.activeSelf);
			EngineHost.RunSeconds(1f); // the flight to the score ends, and its copy of the flying fruit is removed
		}
		Assert.NotNull(GameRunUI.self.moveItemsPrefab);
	}

	[Fact]
	public void MagnetDoubleCoinAndFlyerPickupsStartTheirProps()
	{
		StartRun();
		EngineHost.RunSeconds(0.5f);
		InTheWay<DoubleCoinItem>(10f, setup: d => d.isRandom = false);
		EngineHost.RunSeconds(0.2f);
		Assert.True(PropManager.self.isDoubleCoin);
		InTheWay<FlyerItem>(10f, setup: f => f.isRandom = false);
		EngineHost.RunSeconds(0.2f);
		Assert.Equal(GameMode.Fly, Master.gameMode);
		Assert.Equal("bashou001", Player.role.transform.parent.name);
		EngineHost.RunSeconds(1f);
		Assert.True(Player.transform.position.y > 20f);
	}

	[Fact]
	public void AFlightEndsBackOnTheRoad()
	{
		StartRun(roads: new[] { 0, 7 }); // a wall on the left lane, a mole on the right: the middle lane is clear
		EngineHost.RunSeconds(0.5f);
		// A short flight: up for 1 s (to 10 units), the flyer falls off, the runner drops back.
		InTheWay<FlyItem>(10f, setup: f => { f.flySpeed = 20f; f.flyTime = 1f; });
		EngineHost.RunSeconds(0.2f);
		Assert.Equal(GameMode.Fly, Master.gameMode);
		EngineHost.RunSeconds(3.5f);
		Assert.Equal(GameMode.Normal, Master.gameMode);
		Assert.Equal(0f, Player.transform.position.y, 1);
		Assert.Same(Player.transform, Player.role.transform.parent);
	}

	[Fact]
	public void JumpPadsBoostsTheTitanAndTheTigerChangeHowTheRunnerRuns()
	{
		// Their road pieces, with a piece of double coins after the jump pad's and the boost's, which carry the runner past
		// the next piece's pickup (every obstacle on a side lane).
		StartRun(roads: new[] { 2, 0, 3, 0, 5, 4 });
		RunDodging(5f, () => Master.gameMode == GameMode.HighJump);
		EngineHost.RunSeconds(0.5f);
		Assert.True(Player.transform.position.y > 10f);
		RunDodging(5f, () => Master.gameMode != GameMode.HighJump);
		Assert.Equal(GameMode.Normal, Master.gameMode);
		RunDodging(5f, () => Master.gameMode == GameMode.Acc);
		float z = Player.transform.position.z;
		EngineHost.RunSeconds(1f);
		Assert.True(Player.transform.position.z - z > 3 * Player.speed * 0.9f);
		RunDodging(3f, () => Master.gameMode != GameMode.Acc);
		Assert.Equal(GameMode.Normal, Master.gameMode);
		RunDodging(8f, () => Master.gameMode == GameMode.Baozou);
		Assert.Equal("Bip001 Head", Player.role.transform.parent.name);
		RunDodging(5f, () => Master.gameMode != GameMode.Baozou); // the tiger's ride ends at its piece's end
		Assert.Equal(GameMode.Normal, Master.gameMode);
		Assert.Same(Player.transform, Player.role.transform.parent);
		RunDodging(5f, () => Master.gameMode == GameMode.Titan);
		Assert.Equal(80f, Player.speed);
	}

	[Fact]
	public void AMonkeyPadSwingsTheRunnerFromTheMonkeysHandIntoAJump()
	{
		StartRun();
		EngineHost.RunSeconds(0.5f);
		InTheWay<StartMonkeyJump>(10f);
		var monkey = InTheWay<MonkeyJump>(160f, setup: m =>
		{
			m.monkey = new GameObject("monkey", typeof(Animation));
			m.monkey.transform.parent = m.transform;
			m.monkeyHand = new GameObject("hand").transform;
			m.monkeyHand.parent = m.transform;
			m.monkeyHand.localPosition = new Vector3(0f, 40f, 0f); // up in the tree
			m.action = MonkeyAction.Swap;
		});
		monkey.GetComponent<BoxCollider>().size = new Vector3(40f, 100f, 4f);
		EngineHost.RunSeconds(0.2f);
		Assert.Equal(GameMode.HighJump, Master.gameMode);
		Assert.True(Player.isStartMonkeyJump);
		EngineHost.RunSeconds(1f);
		Assert.Same(monkey.monkeyHand, Player.transform.parent);
		Assert.Equal(0.45f, Time.timeScale);
		EngineHost.RunSeconds(3f);
		Assert.Null(Player.transform.parent);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Player.transform.position.z > monkey.transform.position.z);
	}

	[Fact]
	public void AnObstacleCostsALifeThenTheLastLifeEndsTheRunInTheReviveOffer()
	{
		StartRun(roads: new[] { 21, 21 }); // a wall on the middle lane, twice
		EngineHost.RunSeconds(0.5f);
		Player.life = 2;
		for (int frame = 0; frame < 300 && Player.life == 2; frame++) EngineHost.RunFrames(1);
		Assert.Equal(1, Player.life);
		Assert.True(Player.invincible);
		Assert.Equal(GameState.Running, Master.gameState);
		for (int frame = 0; frame < 300 && Master.gameState != GameState.Die; frame++) EngineHost.RunFrames(1);
		Assert.Equal(GameState.Die, Master.gameState);
		Assert.Equal(0, Player.life);
		Assert.False(UIManager.self.RescurrectionUI.activeInHierarchy);
		EngineHost.RunSeconds(2f);
		Assert.True(UIManager.self.RescurrectionUI.activeInHierarchy);
		Assert.False(UIManager.self.GameRunUI.activeInHierarchy);
	}

	[Fact]
	public void AMoleTakesOneLifeAndNoMoreWhileTheRunnerIsInvincible()
	{
		StartRun(roads: new[] { 13 }); // a mole on the middle lane
		EngineHost.RunSeconds(0.5f);
		Player.life = 3;
		for (int frame = 0; frame < 300 && Player.life == 3; frame++) EngineHost.RunFrames(1);
		EngineHost.RunFrames(5);
		Assert.Equal(2, Player.life);
		Assert.Equal(GameState.Running, Master.gameState);
	}

	[Fact]
	public void AHelmetTakesTheHitAndIsUsedUp()
	{
		StartRun(roads: new[] { 21 }); // a wall on the middle lane
		EngineHost.RunSeconds(0.5f);
		PropManager.self.isHelmet = true;
		int life = Player.life;
		var rock = MapManager.self.nextMap.transform.Find("obstacle/Dead_zhuangtou").gameObject;
		EngineHost.RunSeconds(5f); // on past it
		Assert.False(PropManager.self.isHelmet);
		Assert.False(rock.activeSelf);
		Assert.Equal(life, Player.life);
		Assert.Equal(GameState.Running, Master.gameState);
	}

	[Fact]
	public void FallingIntoAHoleOrBelowTheWorldEndsTheRun()
	{
		StartRun(roads: new[] { 0, 7, 0, 7 }); // magnets, no jump pad or flyer on the middle lane to lift the falling runner
		EngineHost.RunSeconds(0.5f);
		Obstacle("Dead", 10f).name = "DeadFall";
		EngineHost.RunSeconds(0.2f);
		Assert.Equal(GameState.Die, Master.gameState);
		PlayerData.self.onSusuivalSuccuss();
		EngineHost.RunSeconds(3.1f); // past the revive's invincibility
		Assert.Equal(GameState.Running, Master.gameState);
		// No floor under the road here or ahead: the runner falls below the world's floor (minHeight).
		MapManager.self.curMap.transform.Find("floor").gameObject.SetActive(false);
		MapManager.self.nextMap.transform.Find("floor").gameObject.SetActive(false);
		EngineHost.RunSeconds(1f);
		Assert.Equal(GameState.Running, Master.gameState);
		Assert.True(Player.transform.position.y < -10f);
		EngineHost.RunSeconds(10f);
		Assert.Equal(GameState.Die, Master.gameState);
		Assert.True(Player.transform.position.y < Player.minHeight);
	}

	[Fact]
	public void OnTheLastLifeASlideObstaclePassesASlidingRunnerAndKillsAStandingOne()
	{
		StartRun(roads: new[] { 14, 20 }); // a bar on the middle lane on each (double coins, a magnet)
		Assert.Equal(1, Player.life);
		RunDodging(6f); // under the first bar
		Assert.Equal(GameState.Running, Master.gameState);
		Assert.StartsWith("Road_1_20", MapManager.self.curMap.name);
		RunIntoTheRoad(); // standing at the second
		Assert.Equal(GameState.Die, Master.gameState);
		Assert.True(MapManager.self.curMap.transform.Find("obstacle").position.z - Player.transform.position.z < 10f);
	}

	[Fact]
	public void TheCompetitionEndsTheRunAtItsTimeLimit()
	{
		StartRun();
		PlatformSDKManager.instance.aldeniaSdk.isjoinComptition = true;
		EngineHost.RunSeconds(0.5f);
		Assert.Equal(0, PlayerPrefs.GetInt("isShowFuckCount", -1));
		Player.RunTime = 1799.9f;
		EngineHost.RunSeconds(0.2f);
		Assert.Equal(GameState.Die, Master.gameState);
		Assert.Equal(1, PlayerPrefs.GetInt("isShowFuckCount", -1));
		Assert.True(UIManager.self.competitionCountUI.activeInHierarchy);
	}

	[Fact]
	public void ARevivedTigerRiderRunsOnOnFootWithItsRole()
	{
		StartRun();
		EngineHost.RunSeconds(0.5f);
		InTheWay<TigerDriveItem>(10f);
		EngineHost.RunSeconds(0.5f);
		Assert.Equal("Bip001 Head", Player.role.transform.parent.name);
		Player.life = 1;
		Obstacle("Dead_dishu", 30f);
		RunIntoTheRoad();
		PlayerData.self.onSusuivalSuccuss();
		EngineHost.RunFrames(2);
		Assert.Same(Player.transform, Player.role.transform.parent);
		Assert.NotNull(Player.role.GetComponent<ModelControl>());
		Assert.False(FairyControl.self.isDrivingTiger);
	}

	[Fact]
	public void AReviveSetsTheRunnerBackOnItsRoadAndTheRunGoesOn()
	{
		StartRun();
		RunIntoTheRoad();
		Assert.True(UIManager.self.RescurrectionUI.activeInHierarchy);
		PlayerData.self.onSusuivalSuccuss();
		Assert.Equal(GameState.Running, Master.gameState);
		Assert.Equal(RoleManager.self.CurLifes[RoleManager.self.roleId], Player.life);
		Assert.True(Player.invincible);
		var start = MapManager.self.curMap.GetComponent<MapNode>().StartPoint.position;
		Assert.Equal(start.z + 50f, Player.transform.position.z, 1);
		float z = Player.transform.position.z;
		EngineHost.RunSeconds(1f);
		Assert.True(Player.transform.position.z > z + 100f);
		Assert.True(UIManager.self.GameRunUI.activeInHierarchy);
	}

	[Fact]
	public void TheBossIsBeatenWithTheWeaponsItDrops()
	{
		StartRun(roads: new[] { 0 }); // its wall on the left lane, passed on the middle one
		// The theme's table is run through up to its last row: the boss road comes next.
		MapManager.self.themeMapCount = MapRandom.self.mapIndexTable1.GetLength(0) - 1;
		EngineHost.RunSeconds(2.5f);
		Assert.StartsWith("Boss_1_1", MapManager.self.nextMap.name);
		EngineHost.RunSeconds(5f);
		Assert.Equal(GameMode.KingKong, Master.gameMode);
		var boss = BossManager.self.boss;
		Assert.NotNull(boss);
		var bossControl = boss.GetComponent<BossControl>();
		for (int hit = 0; hit < 6; hit++)
		{
			var weapon = (GameObject)Object.Instantiate(bossControl.weapon);
			weapon.transform.position = Player.transform.position + new Vector3(0f, 3f, 40f);
			EngineHost.RunSeconds(1f);
			Assert.True(weapon == null);
		}
		EngineHost.RunSeconds(0.2f);
		Assert.Equal(GameMode.Normal, Master.gameMode);
		Assert.True(Player.isDefeatBoss);
		Assert.True(BossManager.self.isBeatCurThemeBoss);
	}

	[Fact]
	public void ADodgingRunPicksUpTheRoadsPowerUpsAndMeetsTheBossWhoseMeteorsLandAndHit()
	{
		StartRun(intro: true, flight: true); // as the start plays it
		RunDodging(90f, () => PropManager.self.isFlyer && Master.gameMode == GameMode.Fly);
		EngineHost.RunFrames(1);
		var bar = GameRunUI.self.propProgress.GetComponent<PropProgressUI>();
		Assert.True(bar.gameObject.activeInHierarchy);
		Assert.Equal("201406191633", bar.icon.spriteName);
		System.Func<bool> landed = () => System.Array.Exists(Object.FindObjectsOfType<BossBombControl>(), bomb => bomb.transform.position.y < 1f);
		RunDodging(30f, landed);
		Assert.Equal(GameMode.KingKong, Master.gameMode); // the boss at the theme's end
		Assert.True(landed()); // a meteor down on the road
		RunIntoTheRoad(); // the boss's road holds no obstacle: a meteor ends the run
		Assert.StartsWith("Boss_1_", MapManager.self.curMap.name);
		Assert.True(UIManager.self.RescurrectionUI.activeSelf);
	}

	[Fact]
	public void TheGuideShowsAGestureHintUntilTheRunnerMakesIt()
	{
		StartRun(guide: true);
		Assert.Equal(GameMode.Guide, Master.gameMode);
		Assert.StartsWith("Guide_1_1", MapManager.self.nextMap.name);
		Assert.False(GuideUI.self.leftPanel.activeSelf);
		// The first guide road's hint stands halfway along it, 600 units from the start (150 units a second).
		EngineHost.RunSeconds(4.2f);
		Assert.True(GuideUI.self.leftPanel.activeSelf);
		Run("swipe left");
		Assert.False(GuideUI.self.leftPanel.activeSelf);
		Assert.Equal(-1, Player.curPath);
	}

	[Fact]
	public void TheGuidesLastRoadEndsTheGuideForGood()
	{
		StartRun(guide: true);
		EngineHost.RunSeconds(0.5f);
		InTheWay<ScriptPlayerAction>(10f, setup: a => a.action = PlayerAction.EndGuide);
		EngineHost.RunSeconds(0.2f);
		Assert.False(PlayerData.self.isGuide);
		Assert.Equal(1, PlayerPrefs.GetInt("isGuide", 0));
		float score = Player.Score;
		EngineHost.RunSeconds(0.5f);
		Assert.True(Player.Score > score);
	}

	[Fact]
	public void TheChosenPetFollowsTheRunner()
	{
		PlayerPrefs.SetInt("petVisibleReg_0", 1);
		StartRun();
		var pet = FairyControl.self;
		Assert.True(pet.enabled);
		Assert.Same(GameObject.Find("Player/Fairy").transform, pet.fairy.transform.parent);
		EngineHost.RunSeconds(1f);
		Assert.True(Vector3.Distance(pet.transform.position, Player.transform.position) < 30f);
		Assert.True(Player.transform.position.z > 100f);
		// A wall in the pet's way: nothing blocks its left, so it moves aside to the left.
		float side = pet.transform.position.x - Player.transform.position.x;
		var wall = new GameObject("wall", typeof(BoxCollider)) { tag = "Dead_zhuangtou" };
		wall.transform.parent = MapManager.self.curMap.transform;
		pet.SendMessage("OnTriggerEnter", wall.GetComponent<Collider>());
		Assert.Equal(FairyControl.OffSetDirection.left, pet.dir);
		EngineHost.RunSeconds(0.5f);
		Assert.True(pet.transform.position.x - Player.transform.position.x < side - 5f);
	}

	[Fact]
	public void BackToTheMenuClearsTheRunAndANewRunStartsAfresh()
	{
		StartRun(roads: new[] { 21 }); // a wall on the middle lane
		Player.life = 1;
		RunIntoTheRoad();
		var role = Player.role;
		GameManager.self.OnMenu();
		EngineHost.RunFrames(1);
		Assert.True(UIManager.self.MainUI.activeInHierarchy);
		Assert.Null(MapManager.self.curMap);
		Assert.True(role == null);
		Assert.NotEqual(GameState.Running, Master.gameState);
		Run("click MainUI OnPlay");
		Assert.Equal("startScene", MapManager.self.curMap.name);
		Assert.Equal(0, MapManager.self.getPassedMapCount());
		Assert.Equal(0f, Player.Score);
		EngineHost.RunSeconds(1f);
		Assert.Equal(GameState.Running, Master.gameState);
		Assert.True(Player.Distance > 0f);
	}

	// A spline path on the current road piece from 'from' to 'to' (world), taking 'duration' seconds.
	static SplineController Path(Vector3 from, Vector3 to, float duration)
	{
		var go = new GameObject("spline");
		go.transform.parent = MapManager.self.curMap.transform;
		var spline = go.AddComponent<SplineController>();
		spline.Duration = duration;
		new GameObject("from").transform.parent = go.transform;
		new GameObject("to").transform.parent = go.transform;
		go.transform.GetChild(0).position = from;
		go.transform.GetChild(1).position = to;
		return spline;
	}

	[Fact]
	public void OnASplineRoadTheRunnerFollowsThePathAndSwipesShiftItsLane()
	{
		StartRun();
		EngineHost.RunSeconds(0.5f);
		var at = Player.transform.position;
		// 600 units in 2 s: twice the runner's own pace, so only the path can carry it this far.
		var spline = Path(new Vector3(0f, 0f, at.z + 10f), new Vector3(0f, 0f, at.z + 610f), 2f);
		InTheWay<StartSpline>(10f, setup: s => s.splineCtrl = spline);
		EngineHost.RunSeconds(0.2f);
		Assert.True(Player.isSpline);
		float z = Player.transform.position.z;
		EngineHost.RunSeconds(0.5f);
		Assert.InRange(Player.transform.position.z - z, 120f, 180f);
		Run("swipe left");
		EngineHost.RunSeconds(0.5f);
		Assert.Equal(-Player.MaxShift, Player.transform.position.x, 0);
		InTheWay<EndSpline>(10f);
		EngineHost.RunSeconds(0.2f);
		Assert.False(Player.isSpline);
		z = Player.transform.position.z;
		EngineHost.RunSeconds(0.5f);
		Assert.Equal(GameState.Running, Master.gameState);
		Assert.InRange(Player.transform.position.z - z, 10f, 140f);
	}

	// The coins out on the road ahead of the runner.
	static int CoinsAhead() => System.Linq.Enumerable.Count(Object.FindObjectsOfType<Coins>(),
		c => c.gameObject.activeInHierarchy && c.transform.position.z > Player.transform.position.z
			&& c.transform.position.z < MapManager.self.curMap.GetComponent<MapNode>().EndPoint.position.z);

	[Fact]
	public void TheRewardBoxSwapsTheRoadsCoinsForItsOwnRowsAndClearsTheObstacles()
	{
		StartRun();
		EngineHost.RunSeconds(2.5f);
		Assert.StartsWith("Road_1_", MapManager.self.curMap.name);
		int roadCoins = CoinsAhead();
		Assert.InRange(roadCoins, 4, 8);
		var rock = Obstacle("Dead_zhuangtou", 100f);
		// The box's two rows of 3 coins: on the runner's lane and the next one, 30..90 units past the box.
		InTheWay<CoinBox>(40f, setup: b =>
		{
			b.box = new GameObject("box");
			b.box.transform.parent = b.transform;
			b.coin = new GameObject("coin");
			b.coin.transform.parent = b.transform;
			for (int row = 0; row < 2; row++)
			{
				var spline = new GameObject("row" + row, typeof(SplineController));
				spline.GetComponent<SplineController>().Duration = 3f + row * 1.7f; // the second row's 4.7 floors to 4: the box's 3 columns
				spline.transform.parent = b.coin.transform;
				new GameObject("from").transform.parent = spline.transform;
				new GameObject("to").transform.parent = spline.transform;
				spline.transform.GetChild(0).localPosition = new Vector3(row * Player.MaxShift, 3f, 30f);
				spline.transform.GetChild(1).localPosition = new Vector3(row * Player.MaxShift, 3f, 90f);
			}
			b.hideObjstacles = new[] { rock };
		});
		EngineHost.RunFrames(2);
		Assert.Equal(roadCoins, CoinsAhead()); // the box's rows wait hidden
		var box = System.Linq.Enumerable.Single(Object.FindObjectsOfType<CoinBox>());
		for (int frame = 0; frame < 30 && box.box.activeSelf; frame++) EngineHost.RunFrames(1);
		Assert.False(box.box.activeSelf);
		Assert.False(rock.activeSelf);
		Assert.Equal(3, CoinsAhead()); // the road's own coins hidden, the box's first row shown at once
		EngineHost.RunSeconds(0.1f);
		Assert.Equal(6, CoinsAhead()); // the second row 0.07 s later
		EngineHost.RunSeconds(1f);
		Assert.Equal(GameState.Running, Master.gameState);
		Assert.Equal(3, Player.PlayCoin);
	}

	[Fact]
	public void AKickedAnimalFliesOffForAHundredPointsAndCountsAsAKick()
	{
		StartRun();
		EngineHost.RunSeconds(0.5f);
		int kicks = PlayerPrefs.GetInt("achieve_totalKickCount", 0);
		int attacks = PlayerData.self.GetAttackObstacle(ItemType.KICK_ANIMAL_IMIT_OBSTACLE);
		float score = Player.Score;
		var kicked = new GameObject("squirrelKicked"); // the kicked animal's model
		EngineHost.RegisterPrefab("prefabs/squirrelKicked", kicked);
		var squirrel = InTheWay<SongshukickCtrol>(10f, setup: s => s.monkeyPrefab = kicked);
		EngineHost.RunSeconds(0.2f);
		Assert.False(squirrel.gameObject.activeSelf);
		var flying = Object.FindObjectOfType<KickFlyaway>();
		Assert.NotNull(flying);
		Assert.InRange(Player.Score - score, 100f, 120f); // 100 for the kick, the rest run
		Assert.Equal(attacks + 1, PlayerData.self.GetAttackObstacle(ItemType.KICK_ANIMAL_IMIT_OBSTACLE));
		Assert.Equal(kicks + 1, PlayerPrefs.GetInt("achieve_totalKickCount", 0));
		Assert.True(flying.transform.position.z > Player.transform.position.z + 100f);
		EngineHost.RunSeconds(1f);
		Assert.True(flying == null);
		Assert.Equal(GameState.Running, Master.gameState);
	}

	[Fact]
	public void TrippingBringsTheHunterInBehindTheRunnerForAWhile()
	{
		StartRun();
		EngineHost.RunSeconds(0.5f);
		var hunter = Player.hunter;
		Assert.False(hunter.activeSelf);
		InTheWay<TripObstacle>(10f);
		EngineHost.RunSeconds(0.2f);
		Assert.True(hunter.activeSelf);
		// It slides in from 50 units behind to 25 behind, waits 3 s there, then backs out and goes.
		EngineHost.RunSeconds(1.5f);
		Assert.Equal(-25f, hunter.transform.localPosition.z, 0);
		EngineHost.RunSeconds(1.5f);
		Assert.Equal(-25f, hunter.transform.localPosition.z, 0);
		EngineHost.RunSeconds(1.5f);
		Assert.InRange(hunter.transform.localPosition.z, -45f, -26f);
		EngineHost.RunSeconds(2.5f);
		Assert.False(hunter.activeSelf);
		Assert.Equal(GameState.Running, Master.gameState);
	}

	[Fact]
	public void ReachedItemsAndAvoidedObstaclesAreCountedForTheMissions()
	{
		StartRun();
		EngineHost.RunSeconds(0.5f);
		var ui = BearUIManager.getInstance().mInf;
		Assert.Equal(0, ui.GetReachItem(3));
		InTheWay<ReachItem>(10f, setup: r => r.itemId = 3);
		InTheWay<AvoidObstacle>(10f, setup: a => a.obstacleId = 2);
		EngineHost.RunSeconds(0.2f);
		int reached = ui.GetReachItem(3);
		Assert.True(reached > 0);
		Assert.Equal(1, Player.GetAvoidObstacle(2));
		InTheWay<ReachItem>(10f, setup: r => r.itemId = 3);
		EngineHost.RunSeconds(0.2f);
		Assert.Equal(reached + 1, ui.GetReachItem(3));
		Assert.Equal(0, ui.GetReachItem(4));
	}

	[Fact]
	public void TheBananaTheLollipopAndTheCupEachAddTheirScoreOnce()
	{
		StartRun();
		EngineHost.RunSeconds(0.5f);
		float score = Player.Score;
		var banana = InTheWay<bananaItem>(10f);
		EngineHost.RunSeconds(0.2f);
		Assert.InRange(Player.Score - score, 1000f, 1020f); // the rest is the run's own
		Assert.True(banana == null);
		score = Player.Score;
		var lollipop = InTheWay<lollipopItem>(10f);
		EngineHost.RunSeconds(0.2f);
		Assert.InRange(Player.Score - score, 2000f, 2020f);
		Assert.False(lollipop != null && lollipop.gameObject.activeSelf);
		score = Player.Score;
		var cup = InTheWay<WordCup>(10f, setup: c => c.score = 300);
		EngineHost.RunSeconds(0.2f);
		Assert.InRange(Player.Score - score, 300f, 320f);
		Assert.True(cup == null);
	}

	// A scripted trigger of the road (ScriptPlayerAction) in the runner's way.
	static void Action(PlayerAction action, int param = 0)
	{
		InTheWay<ScriptPlayerAction>(10f, setup: a => { a.action = action; a.param = param; });
		EngineHost.RunSeconds(0.2f);
	}

	[Fact]
	public void RoadScriptsMoveTheRunnerLockItsLaneAndCloseALane()
	{
		StartRun();
		EngineHost.RunSeconds(0.5f);
		Action(PlayerAction.MoveRight);
		Assert.Equal(1, Player.curPath);
		Action(PlayerAction.LockShift);
		Run("swipe left");
		Assert.Equal(1, Player.curPath);
		Action(PlayerAction.UnlockShift);
		Action(PlayerAction.DeletePath, 0);
		Run("swipe left");
		Assert.Equal(1, Player.curPath);
		Action(PlayerAction.UnDeletePath);
		Action(PlayerAction.MoveLeft);
		Assert.Equal(0, Player.curPath);
	}

	[Fact]
	public void ALotteryTicketInTheWayAddsADraw()
	{
		StartRun();
		EngineHost.RunSeconds(0.5f);
		int draws = PlayerData.self.GetLotteryNum();
		var ticket = InTheWay<LotteryItem>(10f);
		EngineHost.RunSeconds(0.2f);
		Assert.Equal(draws + 1, PlayerData.self.GetLotteryNum());
		Assert.Equal(draws + 1, PlayerPrefs.GetInt("lotteryNum", 0));
		Assert.True(ticket == null);
	}

	[Fact]
	public void ASlideObstacleCountsWhenSlidUnderAndOnASplineCostsTheHelmetOfAStandingRunner()
	{
		StartRun();
		EngineHost.RunSeconds(0.5f);
		int slid = PlayerData.self.GetSlideObstacle();
		Run("swipe down");
		InTheWay<SlideItem>(10f, trigger: false);
		EngineHost.RunSeconds(0.2f);
		Assert.Equal(slid + 1, PlayerData.self.GetSlideObstacle());
		Assert.Equal(GameState.Running, Master.gameState);
		EngineHost.RunSeconds(1.5f);
		Assert.False(Player.isSlide);
		var at = Player.transform.position;
		var spline = Path(new Vector3(0f, 0f, at.z + 10f), new Vector3(0f, 0f, at.z + 610f), 3f);
		InTheWay<StartSpline>(10f, setup: s => s.splineCtrl = spline);
		EngineHost.RunSeconds(0.2f);
		Assert.True(Player.isSpline);
		PropManager.self.isHelmet = true;
		var bar = InTheWay<SlideItem>(20f, trigger: false, setup: s => s.isSpline = true);
		EngineHost.RunSeconds(0.3f);
		Assert.False(PropManager.self.isHelmet);
		Assert.False(bar.gameObject.activeSelf);
		Assert.Equal(GameState.Running, Master.gameState);
		Assert.Equal(slid + 1, PlayerData.self.GetSlideObstacle());
	}

	[Fact]
	public void AnObstacleComesAtTheRunnerOnlyOnceItIsNear()
	{
		StartRun();
		EngineHost.RunSeconds(0.5f);
		// Two walkers facing the runner (they walk along their own forward), one near and one out of reach.
		System.Action<ItemControl> facing = w => { w.transform.rotation = Quaternion.Euler(0f, 180f, 0f); w.speed = 100f; w.distance = 300; };
		var near = InTheWay<ItemControl>(250f, trigger: false, setup: facing);
		var far = InTheWay<ItemControl>(1000f, trigger: false, setup: facing);
		float nearZ = near.transform.position.z, farZ = far.transform.position.z;
		EngineHost.RunSeconds(0.3f);
		Assert.Equal(nearZ - 30f, near.transform.position.z, 0);
		Assert.Equal(farZ, far.transform.position.z);
	}

	[Fact]
	public void APropInTheWayIsGivenToThePropManager()
	{
		StartRun();
		EngineHost.RunSeconds(0.5f);
		Assert.False(PropManager.self.isShield);
		var prop = InTheWay<Prop>(10f, setup: p => p.type = PropType.Shield_Skill);
		EngineHost.RunSeconds(0.2f);
		Assert.True(PropManager.self.isShield);
		Assert.True(prop == null);
	}

	[Fact]
	public void TheRolesShoesPickedUpOnTheRoadAreNotedForTheRole()
	{
		StartRun();
		EngineHost.RunSeconds(0.5f);
		var shoes = ShoesUI.GetShoesItemByBindId(RoleManager.self.roleId);
		Assert.NotNull(shoes);
		RoleUI.self.getShoeInGameId = -1;
		var item = InTheWay<ShoesItemTrigger>(10f);
		EngineHost.RunSeconds(0.2f);
		Assert.Equal(shoes.id, RoleUI.self.getShoeInGameId);
		Assert.True(item == null);
	}

	[Fact]
	public void TheCameraFollowsBehindTheRunnerAndARoadTriggerPullsItFurtherBack()
	{
		StartRun();
		EngineHost.RunSeconds(1f);
		var follow = CameraFollow.self;
		var camera = follow.transform;
		Assert.Equal(follow.distance, follow.target.position.z - camera.position.z, 0);
		float height = camera.position.y - follow.target.position.y;
		InTheWay<ChangeCameraAttri>(10f, setup: c => { c.disMulti = 2f; c.heightMulti = 2f; c.shiftAngle = 0f; });
		EngineHost.RunSeconds(2f);
		Assert.Equal(2f * follow.distance, follow.target.position.z - camera.position.z, 0);
		Assert.True(camera.position.y - follow.target.position.y > height + follow.height / 2);
	}
}
