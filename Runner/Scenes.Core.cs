using UnityEngine;

// Scene 1's parts for the run: player, roads, camera: what the scene file would hold beyond each panel's own script.
// The art is missing, so the prefabs here hold only what the scripts read: the road pieces' MapNode, start trigger and exits,
// the pickups' scripts and trigger colliders, the flyer's and the tiger's bones.
public static partial class Scenes
{
	const float RoadLength = 600f;	// a road piece from its "Start" to its "End" (3 s at the first table speed)
	const int MaxRoadId = 34;	// the highest road id the MapRandom tables name (theme 2's group "21,33,34")

	static void BuildCoreParts()
	{
		var player = GameObject.Find("Player");
		var control = player.GetComponent<PlayerControl>();
		// The runner's base speed: the MapRandom table speeds (200..300) run at curSpeed/speed, which speedMulti caps at 2, so speedMax 300 is twice it.
		control.speed = 150f;
		// The runner's size: about 10 units tall, pivot at its feet (the camera target is 11 up, sparks 5.8 up, pickups pulled to 5 up);
		// lanes 10 apart (the wall checks look one lane, 10 units, to the side).
		var body = player.GetComponent<CharacterController>();
		body.height = 10f;
		body.radius = 2f;
		body.center = new Vector3(0f, 5f, 0f);
		control.MaxShift = 10f;
		player.AddComponent<Animation>(); // the runner's own clips (the titan's "GrowUp")
		// The hunter who chases a tripped runner: behind it, turned about (it moves in and out along its own axis, z toward the runner's back).
		control.hunter = Child(player, "hunter", "HunterControl", "Animation");
		control.hunter.transform.localRotation = Quaternion.Euler(0f, 180f, 0f);
		// The camera follows a point above and ahead of the runner (CameraTarget sets its local position), not the runner's feet.
		var cameraTarget = Child(player, "CameraTarget", "CameraTarget");
		cameraTarget.GetComponent<CameraTarget>().player = player.transform;
		var follow = GameObject.Find("Main Camera").GetComponent<CameraFollow>();
		follow.target = cameraTarget.transform;
		// The camera behind and above the runner (the target is 15 ahead of it), so the boss's meteors fall in its view.
		follow.distance = 40f;
		follow.height = 20f;
		// The flyer prefabs with the bones the role rides on (type 1: "bashou001", types 2/3: "bashou", the monkey king's cloud: "yun_01"), and the tiger ridden on its head.
		control.flyerPrefab = Prefab("prefabs/flyer", Model("flyer", "FlyerControl"), "bashou001");
		control.flyerPrefab2 = Prefab("prefabs/flyer2", Model("flyer2", "FlyerControl"), "yun_01");
		control.flyerPrefab3 = Prefab("prefabs/flyer3", Model("flyer3", "FlyerControl"), "bashou");
		control.TigerPrefab = Prefab("prefabs/tiger", Model("tiger"), "Bip001 Head");
		// The spark of a pickup: it goes out when its effect ends and waits for the next pickup (CoinEffect).
		control.awardSpark = Prefab("prefabs/awardSpark", Root("awardSpark", "CoinEffect"));

		// The road pieces of the three themes' folders (Resources/scene<N>/Road_<N>_<i>), id 0 included (CheckNextMapForFly asks for it).
		for (int theme = 1; theme <= 3; theme++)
			for (int id = 0; id <= MaxRoadId; id++)
				Prefab("scene" + theme + "/Road_" + theme + "_" + id, Lanes(Road("Road_" + theme + "_" + id, theme, id), id));

		var mapManager = GameObject.Find("MapManager").GetComponent<MapManager>();
		var startScene = StartScenePrefab();
		Action(startScene, PlayerAction.ShowStartUI, 0, 20f); // the start-of-run panel (the flyer, the double coins)
		mapManager.startScene = Prefab("prefabs/startScene", startScene);
		var assets = GameObject.Find("AssetManager").GetComponent<AssetManager>();
		// The guide's roads: each shows one gesture hint (left, right, jump, slide, helmet); the last one ends the guide.
		var guideGestures = new[] { Gesture.Left, Gesture.Right, Gesture.Up, Gesture.Down, Gesture.PuHu };
		assets.GuideMapList = new GameObject[guideGestures.Length + 1];
		for (int i = 0; i < guideGestures.Length; i++)
		{
			var guide = Road("Guide_1_" + (i + 1), 1, 100 + i);
			var hint = Child(guide, "guide", "ShowGuide");
			Box(hint, new Vector3(40f, 20f, 2f), true).transform.localPosition = new Vector3(0f, 0f, RoadLength / 2);
			hint.GetComponent<ShowGuide>().gestrue = guideGestures[i];
			assets.GuideMapList[i] = Prefab("prefabs/Guide_1_" + (i + 1), guide);
		}
		var endGuide = Road("Guide_1_" + (guideGestures.Length + 1), 1, 100 + guideGestures.Length);
		Action(endGuide, PlayerAction.EndGuide, 0, RoadLength / 2);
		assets.GuideMapList[guideGestures.Length] = Prefab("prefabs/Guide_1_" + (guideGestures.Length + 1), endGuide);
		// The boss roads of theme 1: the start piece sends the flying boss in (StartBoss param 1 = BossState.BossFly); the boss piece follows until it is beaten.
		var bossStart = Road("Boss_1_1", 1, 50);
		Action(bossStart, PlayerAction.StartBoss, (int)BossState.BossFly, RoadLength / 2);
		assets.BossMapList = new[] { Prefab("prefabs/Boss_1_1", bossStart), Prefab("prefabs/Boss_1_2", Road("Boss_1_2", 1, 51)) };
		// The theme's last piece loads the next theme's roads (LoadMap param = next theme); the transition piece leads into it.
		assets.SceneTranslateList = new GameObject[3];
		assets.TranslateMapList = new GameObject[3];
		for (int theme = 1; theme <= 3; theme++)
		{
			var translate = Road("SceneTranslate_" + theme + "_1", theme, 60);
			Action(translate, PlayerAction.LoadMap, theme % 3 + 1, RoadLength / 2);
			assets.SceneTranslateList[theme - 1] = Prefab("prefabs/SceneTranslate_" + theme, translate);
			assets.TranslateMapList[theme - 1] = Prefab("prefabs/Translate_" + theme, Road("Translate_" + theme + "_1", theme, 61));
		}
		// The pickups the road layout (ObjectUtil) places: the pooled coin (1 coin each), the fruit (score items), a drop box, a jewel, the shoes.
		var coin = Pickup("coin", "Coins");
		coin.GetComponent<Coins>().coinValue = 1;
		coin.GetComponent<Coins>().tr = coin.transform;
		assets.PropCoin = Prefab("prefabs/coin", coin);
		assets.pineapplePrefab = Prefab("prefabs/pineapple", Fruit("pineapple", ScorePropType.Pineapple));
		assets.bananaPrefab = Prefab("prefabs/banana", Fruit("banana", ScorePropType.Banana));
		assets.lollipopPrefab = Prefab("prefabs/lollipop", Fruit("lollipop", ScorePropType.Lollipop));
		assets.pineapplePrefabNew = Prefab("prefabs/pineappleNew", Fruit("pineappleNew", ScorePropType.PineappleNew));
		assets.strawberryPrefabNew = Prefab("prefabs/strawberryNew", Fruit("strawberryNew", ScorePropType.StrawBerryNew));
		assets.orangePrefabNew = Prefab("prefabs/orangeNew", Fruit("orangeNew", ScorePropType.OrangeNew));
		assets.puzzlePrefab = Prefab("prefabs/dropBox", Pickup("dropBox", "PuzzleItem"));
		assets.jewelPrefab = Prefab("prefabs/jewel", Pickup("jewel", "JewelItemTrigger"));
		assets.shoesPrefab = Prefab("prefabs/shoes", Pickup("shoes", "ShoesItemTrigger"));

		// The flying boss of theme 1 (tag BossFly, hit by the weapons it drops), its meteors and its weapons.
		var boss = Model("BossFly", "BossControl");
		boss.tag = "BossFly";
		Box(boss, new Vector3(20f, 20f, 20f), true); // a trigger: the weapons find it, its meteors fall out of it
		var bossControl = boss.GetComponent<BossControl>();
		bossControl.boss = Model("boss");
		bossControl.boss.transform.parent = boss.transform;
		bossControl.flyer = Model("flyer");
		bossControl.flyer.transform.parent = boss.transform;
		var bomb = Model("bomb", "BossBombControl", "Rigidbody");
		bomb.tag = "Dead_bomb";
		Box(bomb, new Vector3(4f, 4f, 4f), false);
		bossControl.bomb = Prefab("prefabs/bomb", bomb);
		// (the weapon's pickup reach runs well ahead of it, so the runner takes it up before running into it)
		var weapon = Model("weapon", "WeaponMove", "Rigidbody");
		Box(weapon, new Vector3(2f, 2f, 2f), false);
		var weaponItem = Child(weapon, "item", "WeaponControl", "Rigidbody");
		weaponItem.GetComponent<Rigidbody>().isKinematic = true;
		weaponItem.tag = "Player_Weapon";
		Box(weaponItem, new Vector3(10f, 10f, 20f), true);
		bossControl.weapon = Prefab("prefabs/weapon", weapon);
		var bossManager = GameObject.Find("BossManager");
		bossManager.GetComponent<BossManager>().BossFly = Prefab("prefabs/BossFly", boss);
		bossManager.AddComponent<AudioSource>(); // the boss's sounds

		// The guide's hint panel sits on the run screen, active, with its hints off (ShowGuide reaches it through GuideUI.self).
		var guideUI = Panel(GameObject.Find("UI Root (2D)").GetComponent<UIManager>(), "GuideUI");
		foreach (var hint in new[] { "upPanel", "downPanel", "leftPanel", "rightPanel", "helmetPanel" })
		{
			var panel = Child(guideUI, hint);
			panel.SetActive(false);
			Set(guideUI.GetComponent<GuideUI>(), hint, panel);
		}
		guideUI.SetActive(true);
	}

	// A prefab of the game's asset folders (an asset: never in the scene, Instantiate copies it).
	static GameObject Prefab(string path, GameObject go, string bone = null)
	{
		if (bone != null) Child(go, bone);
		EngineHost.RegisterPrefab(path, go);
		return go;
	}

	// A model: an object with its animations and the given scripts.
	static GameObject Model(string name, params string[] scripts)
	{
		var go = Root(name, scripts);
		go.AddComponent<Animation>();
		return go;
	}

	static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
	{
		var box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.center = new Vector3(0f, size.y / 2, 0f);
		box.isTrigger = trigger;
		return box;
	}

	// A road piece: MapNode (theme, id), the "Start" trigger that streams the next piece, the "End" exit where it is placed,
	// and a row of coin slots on the middle lane (ObjectUtil's "coin" holds the paths).
	static GameObject Road(string name, int theme, int id)
	{
		var road = Root(name, "MapNode", "ObjectUtil");
		var node = road.GetComponent<MapNode>();
		node.ThemeID = theme;
		node.ID = id;
		Box(Child(road, "Start", "RoadStart"), new Vector3(40f, 200f, 2f), true); // high enough for a flying runner
		Child(road, "End").transform.localPosition = new Vector3(0f, 0f, RoadLength);
		Floor(road, RoadLength);
		var coins = Child(road, "coin");
		var path = Child(coins, "path", "SplineController");
		path.GetComponent<SplineController>().Duration = 8; // 8 coin slots
		Child(path, "from").transform.localPosition = new Vector3(0f, 3f, RoadLength * 0.3f);
		Child(path, "to").transform.localPosition = new Vector3(0f, 3f, RoadLength * 0.7f);
		road.GetComponent<ObjectUtil>().coin = coins;
		return road;
	}

	// What a road piece holds on its lanes, varied by its id: one power-up pickup on the middle lane before the coins
	// (with its own random switch where it has one; the tiger's ride ends at the piece's end), and one obstacle on one lane
	// after them: a wall to go round, a mole to jump over or a bar to slide under (their tags tell them apart). The power-ups
	// in this order: a run from the start that dodges meets a flyer (its switch on) before the boss.
	static readonly string[] powerUps = { "DoubleCoinItem", "FlyerItem", "HighJumpItem", "AccItem", "TitanItem", "TigerDriveItem", "MagnetItem" };
	static readonly string[] obstacleTags = { "Dead_zhuangtou", "Dead_dishu", "Dead_xiahua" };
	// The pieces on whose middle lane the obstacle stands: those theme 1's table names only from its seventh row on (its first
	// six rows, about 300 m, keep the middle lane clear), so a runner that does not dodge dies past 300 m, where the card flip
	// comes after the revive screen; the others hold theirs on a side lane (left on even ids, right on odd ones).
	static readonly int[] middleLane = { 8, 12, 13, 14, 15, 17, 18, 19, 20, 21, 23, 29, 30, 31 };
	static readonly Vector3[] obstacleSizes = { new Vector3(8f, 20f, 4f), new Vector3(8f, 1.5f, 2f), new Vector3(8f, 20f, 2f) };

	static GameObject Lanes(GameObject road, int id)
	{
		string powerUp = powerUps[id % powerUps.Length];
		var item = Pickup(powerUp, powerUp);
		item.transform.parent = road.transform;
		item.transform.localPosition = new Vector3(0f, 3f, RoadLength / 6);
		if (powerUp == "TigerDriveItem") Action(road, PlayerAction.EndDriverTiger, 0, RoadLength - 10f);
		int kind = id % obstacleTags.Length;
		var obstacle = Child(road, "obstacle");
		var part = Child(obstacle, obstacleTags[kind]);
		part.tag = obstacleTags[kind];
		Box(part, obstacleSizes[kind], kind == 2); // the slide bar is a trigger: only a sliding runner passes it
		int lane = System.Array.IndexOf(middleLane, id) >= 0 ? 0 : id % 2 == 0 ? -1 : 1;
		obstacle.transform.localPosition = new Vector3(lane * 10f, 0f, RoadLength * 0.75f);
		return road;
	}

	// The road's surface: three lanes wide, its top at the piece's height.
	static void Floor(GameObject road, float length)
	{
		var floor = Child(road, "floor").AddComponent<BoxCollider>();
		floor.size = new Vector3(40f, 10f, length);
		floor.center = new Vector3(0f, -5f, length / 2);
	}

	// A scripted trigger across the road at 'at' (ScriptPlayerAction).
	static void Action(GameObject road, PlayerAction action, int param, float at)
	{
		var trigger = Child(road, action.ToString(), "ScriptPlayerAction");
		Box(trigger, new Vector3(40f, 20f, 2f), true);
		trigger.transform.localPosition = new Vector3(0f, 0f, at);
		var script = trigger.GetComponent<ScriptPlayerAction>();
		script.action = action;
		script.param = param;
	}

	// A pickup: its script on a trigger ball (the magnet holds pickups a little ahead of the runner, within this reach).
	static GameObject Pickup(string name, string script)
	{
		var go = Root(name, script);
		var ball = go.AddComponent<SphereCollider>();
		ball.radius = 5f;
		ball.isTrigger = true;
		return go;
	}

	// A fruit; the new fruit also fly up off the road when picked (Path_tween over two points).
	static GameObject Fruit(string name, ScorePropType type)
	{
		var go = Pickup(name, "ScoreProp");
		go.GetComponent<ScoreProp>().type = type;
		if (type >= ScorePropType.PineappleNew)
		{
			var tween = Add(go, "Path_tween") as Path_tween;
			tween.targetObj = go;
			tween.paths = new[] { Child(go, "from").transform, Child(go, "to").transform };
			tween.paths[1].localPosition = new Vector3(0f, 20f, 0f);
		}
		return go;
	}

	// The intro's set (MapManager.startScene): the start piece of every run, whose StartScene plays the cut-scene: the role and
	// the two others run their splines, one of them through the "shoot" trigger, while the scene camera looks on.
	static GameObject StartScenePrefab()
	{
		var start = Root("startScene", "MapNode", "StartScene");
		start.GetComponent<MapNode>().ThemeID = 1;
		Child(start, "Start");
		Child(start, "End").transform.localPosition = new Vector3(0f, 0f, RoadLength / 2);
		Floor(start, RoadLength / 2);
		var scene = start.GetComponent<StartScene>();
		scene.sceneCamera = Model("sceneCamera");
		scene.sceneCamera.transform.parent = start.transform;
		scene.sceneCamera.transform.localPosition = new Vector3(20f, 10f, 60f);
		scene.sceneCamera.SetActive(false);
		scene.spline = Spline(start, "spline", -20f);
		scene.spline2 = Spline(start, "spline2", -10f);
		scene.spline3 = Spline(start, "spline3", 20f);
		scene.xiongDa = Model("xiongDa");
		scene.xiongDa.transform.parent = start.transform;
		scene.xiongEr = Model("xiongEr", "StartPlayerCtrl");
		scene.xiongEr.transform.parent = start.transform;
		scene.xiongEr.transform.localPosition = new Vector3(-10f, 1f, 0f);
		scene.xiongEr.GetComponent<StartPlayerCtrl>().isXiongEr = true;
		scene.guangTouQiang = Model("guangTouQiang", "StartPlayerCtrl", "Rigidbody");
		scene.guangTouQiang.transform.parent = start.transform;
		scene.guangTouQiang.transform.localPosition = new Vector3(20f, 1f, 0f);
		scene.guangTouQiang.GetComponent<StartPlayerCtrl>().isGuangTou = true;
		scene.guangTouQiang.GetComponent<Rigidbody>().isKinematic = true;
		Box(scene.guangTouQiang, new Vector3(2f, 2f, 2f), true);
		Box(Child(start, "shoot"), new Vector3(4f, 4f, 4f), true).transform.localPosition = new Vector3(20f, 0f, 100f);
		return start;
	}

	// A 3 s path from behind the start up the road, on a side lane.
	static SplineController Spline(GameObject parent, string name, float x)
	{
		var spline = Child(parent, name, "SplineController");
		spline.GetComponent<SplineController>().Duration = 3f;
		Child(spline, "from").transform.localPosition = new Vector3(x, 1f, 0f);
		Child(spline, "to").transform.localPosition = new Vector3(x, 1f, 150f);
		return spline.GetComponent<SplineController>();
	}
}
