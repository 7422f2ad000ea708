/*
 * Moves and animates the runner each frame and handles its lanes, jumps, slides, power-up modes,
 * hits, death and revival. While the game state is Running, LateUpdate either follows a spline or
 * picks a routine by Master.gameMode, then calcMotion adds distance and score and kills a stalled
 * player, and UpdateEffect runs the invincibility blink. Input arrives through SetGestureId and is
 * consumed by the shift, jump and slide routines in later frames. Every death goes through
 * SetDead, which does nothing while invincible; PlayDieAnim then picks a revival through
 * SurrectionPlayer or shows the pre-death UI. StartGame calls Init before InitRole.
 */
using System;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class PlayerControl : MonoBehaviour {

	// 游戏是否自动复活
	private bool isAutoSuss = false;
	/// <summary>
	/// When true, DoHurt leaves life unchanged; Awake resets it to false.
	/// </summary>
	private bool isAlwayGod = false;

	private enum FlyState {Up, Forward, Down, End, Dispatch}

	/// <summary>
	/// Set in Awake to the most recently awakened instance; this class and others call through it.
	/// </summary>
	public static PlayerControl self;

	public Vector3 target;
	/// <summary>
	/// Lane index, with 0 as the centre: shifts keep it within -1..1, and curOffX eases toward
	/// curPath * MaxShift.
	/// </summary>
	public int curPath;
	public float playTime;
	/// <summary>
	/// Elapsed time along the current spline; SetSplineController and InitRole reset it to 0.
	/// </summary>
	private float splineTime;
	/// <summary>
	/// Last gesture from SetGestureId; the shift, jump and slide routines set it back to None once
	/// they act on it or discard it.
	/// </summary>
	private Gesture m_gestureId;
	public bool invincible;
	/// <summary>
	/// Seconds of invincibility left; UpdateEffect counts it down and ends the blink once it drops
	/// below zero.
	/// </summary>
	private float invincibleTime;
	public SplineController splineCtrl;
	public bool isSpline;
	public GameObject role;
	public ModelControl modeCtrl;
	public GameObject pet;
	public PetControl petControl;
	public GameObject hunter;
	private HunterControl hunterControl;
	public PlayerState playerState;
	private Transform tr;
	private SkinnedMeshRenderer[] skinnedMeshRenderers;
	public GameObject accSpark;
	public GameObject bombSpark;
	private int deadNum;
	public GameObject shadow;
	/// <summary>
	/// Height below which LateUpdate treats the player as fallen; Init sets it to -1200.
	/// </summary>
	public float minHeight;
	public GameObject Bullet;
	public Vector3 splinePos;
	private Vector3 fairyPos;
	private Vector3 shiftDirection;
	private float doingShiftTime;
	private Vector3 middlePosition;
	/// <summary>
	/// Direction of an ongoing lane change: -1 left, 1 right, 0 when settled; applyNormalShift
	/// reverses it when a wall is closer than 2.
	/// </summary>
	private int shiftDirect;
	private RaycastHit rayHit;
	public bool isJump;
	public bool isSlide;
	public Vector3 mapStartPoint;
	private GameObject flyer;
	private DeadMode deadMode;
	/// <summary>
	/// Each of these revival routes in PlayDieAnim can be used once per run; the counters record
	/// the uses and Init resets them.
	/// </summary>
	private int petReviveNum;
	private int roleReviveNum;
	private int deathRelayNum;
	public GameObject awardSpark;
	public GameObject magnetObject;
	public GameObject mushSpark;
	private GameObject tigerDrive;
	/// <summary>
	/// Run-time limit in seconds for competition runs: calcMotion ends the run once RunTime reaches
	/// 1800, which is 30 minutes.
	/// </summary>
	private float totleTime = 1800f;
	/// <summary>
	/// RunTime after which calcMotion starts showing the remaining competition time.
	/// </summary>
	private float tipTime = 1f;
	/// <summary>
	/// Base for the Normal-mode speed factor; Init sets it to speed, so speedMulti returns 1 until
	/// something raises it.
	/// </summary>
	public float curSpeed = 0f;
	private bool isGrounded = true;
	public float v0 = 10f;
	private float doingSlideTime = 0f;
	public Vector3 surrectionPoint = Vector3.zero;
	public int surrectionPath = 0;

	public float speed = 6f;
	public float[] speedAdd = new float[]{3, 2, 1};	
	public float[] speedStart = new float[]{200, 250, 290};
	public float speedMax = 300;
	public float shiftSpeed = 20f;
	public float jumpSpeed = 8.0f;
	public float gravity = 20.0f;
	/// <summary>
	/// Lateral distance between neighbouring lanes; lane -1 sits at -MaxShift from mapStartPoint
	/// along the player's right vector.
	/// </summary>
	public float MaxShift = 1f;
	public float MaxJump = 3f;
	/// <summary>
	/// Lane that shifts may not enter, set by DeletePath; -2 means no lane is blocked, because
	/// lanes only run from -1 to 1.
	/// </summary>
	private int dirtPath = -2;

	/// <summary>
	/// Local-space velocity per second, with z as forward speed and y as vertical speed; each
	/// routine converts it to world space before moving the controller.
	/// </summary>
	private Vector3 moveDirection = Vector3.zero;
	/// <summary>
	/// World-space copy of the last velocity; its dominant axis (the component over speed / 2)
	/// decides which coordinate lane offsets are written to.
	/// </summary>
	public Vector3 moveDirectionWorld = Vector3.zero;
	public bool isDefeatBoss = false;
			
	private int _life = 1;

	public bool isEnterCaiHong = false;
	public bool isEnterFIFA = false;
	public bool isShowBox = false;
	public bool canGetActTreature = false;
	
	private DeathRelayData relayData = null;
	/// <summary>
	/// Shoe effect objects cached by role id, so that switching back to a role reuses its effect
	/// instead of making a new one.
	/// </summary>
	public Dictionary<int, GameObject> tempShoesEffect = new Dictionary<int, GameObject> ();

	/// <summary>
	/// Kept only in PlayerPrefs as an MD5Code-encoded string, so the value outlives the component;
	/// when the key is missing, the getter falls back to the current life from BearGameManager.
	/// </summary>
	public int life 
	{
		set
		{
			PlayerPrefs.SetString ("gameLifeReg",MD5Code.Encode (value.ToString ()));
		}
		get
		{
			return int.Parse(MD5Code.Decode(PlayerPrefs.GetString ("gameLifeReg",MD5Code.Encode(BearGameManager.getInstance().mInf.GetCurLife().ToString()))));
		}
	}

	/// <summary>
	/// Seconds spent in Fly; LateUpdate kills the player with a fall once this reaches maxFlyTime
	/// (30), and sets it back to 0 in every other mode.
	/// </summary>
	private float flyedTime = 0f;
	private float maxFlyTime = 30f;
	/// <summary>
	/// True when no blink cycle is running; PlayerBlink clears it for its half-second cycle, so
	/// UpdateEffect starts at most one cycle at a time.
	/// </summary>
	private bool isInvisible = true;

	void Awake()
	{
		self = this;
		
		tr = transform;
		
		BearUIManager.getInstance().initialize(new BearUIInfImpl());
		isAutoSuss = false;
		isAlwayGod = false;

		// Devices that report 512 MB of memory or less lose the shadow object.
		if(SystemInfo.systemMemorySize <= 512)
			shadow.SetActive(false);
	}

	void Start () {
		// Seeds the encoded tallies with "0" so that the property getters can parse them before
		// Init runs.
		playCoinReg = scoreReg = distanceReg = MD5Code.Encode ("0");
		redEnvelopeCountReg = MD5Code.Encode("0");
	}

	// 游戏开始运行时调用
	public void Init()
	{
		BearGameManager.getInstance ().mInf.SetAwardDis (0);
		// Fresh per-run tables for AvoidObstacles and ReachItems; both methods index these tables,
		// so Init must run before either is called.
		avoidObstacles = new Hashtable ();
		reachItems = new Hashtable ();
		Master.gameMode = GameMode.Normal;

		tr = transform;
		invincible = false;
		deadNum = 0;
		petReviveNum = 0;
		roleReviveNum = 0;
		deathRelayNum = 0;
		dirtPath = -2;
		
		curPath = 0;
		curOffX = 0;
		curOffY = 0;

		accTime = 0;
		
		minHeight = -1200f;

		RunTime = 0;
		BearGameManager.getInstance ().mInf.SetSingleSurvivalCount (0);
		// Makes the Normal-mode factor curSpeed / speed start at exactly 1.
		curSpeed = speed;
		isDefeatBoss = false;
		if(tigerDrive)Destroy(tigerDrive);
				
		// Writes the persistent life back to the current value from BearGameManager.
		life = BearGameManager.getInstance().mInf.GetCurLife ();
		// Resets the plain fields; the encoded strings on the following lines are what the
		// properties actually read.
		distance = score = coin = 0;
		redEnvelopeCount = 0;
		playCoinReg = scoreReg = distanceReg = MD5Code.Encode ("0");
		redEnvelopeCountReg =  MD5Code.Encode("0");
		disCheck = 1f;
		moveDirection = new Vector3 (0, 0, speed);
		transform.rotation = Quaternion.identity;
		transform.position = Vector3.up;
		// The controller is fetched here rather than in Awake, so Init must run before LateUpdate
		// moves anything.
		controller = GetComponent<CharacterController> ();
		hunterControl = hunter.GetComponent<HunterControl> ();
		hunter.SetActive (false);
		
		isEnterCaiHong = false;
		isEnterFIFA = false;
		BearGameManager.getInstance().mInf.LevelInit();
		canGetActTreature = true;
		UnlockShift ();
		UnLockAction ();
	}

	// 真正开始游戏时调用
	public void StartGame () {
		Init ();
		InitRole ();
		FairyControl.self.InitFairy ();
		Master.gameMode = GameMode.Normal;
		// Guide runs switch to ToBeContinue, and NormalRun still steers in that mode because it
		// also checks IsGuide.
		if(BearGameManager.getInstance().mInf.IsGuide()) 
		{
			Master.gameMode = GameMode.ToBeContinue;
			Debug.LogWarning("LockShift");
		}

		MapManager.self.AddFirstMap ();
		
		BearGameManager.getInstance().mInf.ResetPlayInfo();
	}

	/// <summary>
	/// Clears every movement flag, puts the player at the origin and rebuilds the role model;
	/// middlePosition is recorded after the model exists.
	/// </summary>
	void InitRole () {
		isGrounded = true;
		isLockShift = false;
		isLockAction = false;
		isStartMonkeyJump = isSpline = isHighJump = isSlide = isJump = false;
		transform.position = Vector3.zero;
		transform.rotation = Quaternion.identity;
		
		splineTime = playTime = 0f;
		createRole();
		middlePosition = transform.position;
	}

	/// <summary>
	/// Replaces the role model: the old one is destroyed, then newModel, or a fresh model from
	/// BearGameManager, is parented at the player's origin. When the result is null, the method
	/// logs and returns with role left null, skipping the renderer lookup and the shoes.
	/// </summary>
	public void createRole(GameObject newModel = null)
	{
		if(role)
		{
			Destroy(role);
			role = null;
		}
		if(newModel == null)
		{			
			role = BearGameManager.getInstance().mInf.CreateRole();
		}
		else
		{
			role = newModel;
		}

		if(role == null) 
		{
			Debug.LogError("创建人物模型失败！");
			return;
		}

		role.transform.parent = tr;
		role.transform.localPosition = Vector3.zero;
		role.transform.localRotation = Quaternion.identity;
		
		// Cached for PlayerBlink and StopPlayerBlink, which toggle these renderers.
		skinnedMeshRenderers = role.GetComponentsInChildren<SkinnedMeshRenderer>();
		
		// Every new model gets a new ModelControl, and all animation calls go through modeCtrl.
		modeCtrl = role.AddComponent<ModelControl>();
		
		bool isUnLock = BearGameManager.getInstance().mInf.IsShoesUnlock();
		SetShoes(role,isUnLock);
	}

	/// <summary>
	/// Hides every cached shoe effect, then shows only the current role's effect when it is
	/// unlocked, creating and caching it on first use. Example: with effects cached for roles 1 and
	/// 3 and current role 3, both are hidden, and role 3's is shown again if isUnlock is true.
	/// </summary>
	public void SetShoes(GameObject obj,bool isUnlock)
	{
		GameObject go = null;
		BearGameManager.getInstance().mInf.SetShoesShowAndHide(obj,isUnlock);
		
		int currentRoleId = BearGameManager.getInstance().mInf.GetRoleId();
		foreach(KeyValuePair<int,GameObject> kv in tempShoesEffect)
		{
			kv.Value.SetActive(false);
			if(kv.Key == currentRoleId)
			{
				go = kv.Value;
			}
		}
		if(go == null)
		{
			go = BearGameManager.getInstance().mInf.GenerateShoeEffect();
			go.transform.parent = transform;
			go.transform.localPosition = Vector3.zero;
			go.transform.localRotation = Quaternion.identity;
			// Add would throw on a duplicate key, so an existing entry is overwritten instead.
			if(tempShoesEffect.ContainsKey(currentRoleId))
			{
				tempShoesEffect[currentRoleId] = go;
			}
			else
			{
				tempShoesEffect.Add(currentRoleId,go);
			}
		}
		go.SetActive(isUnlock);
	}

	public void SetShoesShowToHide()
	{
		BearGameManager.getInstance().mInf.GetShoesShowTip();
		
		SetShoes(role,true);
		
		BearGameManager.getInstance().mInf.SetShoesInGameId();
	}

	/// <summary>
	/// Creates the pet through PetManager and parents it to the player at the fixed local offset
	/// (4, 11.8, 3).
	/// </summary>
	void InitPet()
	{
		pet = PetManager.self.CreatePet();
		pet.transform.parent = tr;
		pet.transform.localPosition = new Vector3(4, 11.8f, 3f);
		petControl = pet.GetComponent<PetControl>();
	}

	/// <summary>
	/// Tears down the flyer and the role and clears the locks; mapStartPoint is zeroed, so lane
	/// offsets are measured from the origin again.
	/// </summary>
	public void DestroyAll()
	{
		if(flyer != null)
		{
			Destroy(flyer);
			flyer = null;
		}
		if(role != null) Destroy(role.gameObject);
		UnlockShift ();
		UnLockAction ();
		mapStartPoint = Vector3.zero;
		Debug.LogWarning ("DestroyAll mapStartPoint:" + mapStartPoint);
	}

	void LateUpdate () {

		// All movement and effects run only while Running; in Die with DeadMode.Dead, the body is
		// instead pushed down at 30 units per second.
		if(Master.gameState == GameState.Running)
		{
			applyAnimation();
			
			// This check runs before this frame's Fly adds time, so a flight ends on the frame
			// after flyedTime reaches 30 s.
			if(flyedTime >= maxFlyTime)
			{
				flyedTime = 0f;
				SetDead(DeadMode.Fall);
			}
			
			// On a spline, the mode routines are bypassed: Fly still runs to advance its phases
			// and camera, its own Move is skipped, and SplineRun sets the position.
			if(isSpline)
			{
				if(Master.gameMode == GameMode.Fly) Fly();
				else flyedTime = 0f;
				SplineRun();
			}
			else
			{
				switch(Master.gameMode)
				{
				case GameMode.Fly:
					Fly();
					break;
				case GameMode.MonkeyJump:
					MonkeyJump();
					flyedTime = 0;
					break;
				case GameMode.HighJump:
					HighJump();
					flyedTime = 0;
					break;
				case GameMode.Acc:
					Acc();
					flyedTime = 0;
					break;
				default:
					NormalRun();
					flyedTime = 0;
					break;
				}
			}
			
			// Runs after movement so that the preLocation comparison sees this frame's
			// displacement.
			calcMotion();
			
			UpdateEffect();
			
			// 玩家掉进悬崖
			if(tr.position.y < minHeight && Master.gameMode != GameMode.Fly)
			{
				SetDead(DeadMode.Fall);
			}
		}
		else if(Master.gameState == GameState.Die && deadMode == DeadMode.Dead)
		{
			moveDirection = new Vector3(0, -30, 0);
			moveDirectionWorld = transform.TransformDirection(moveDirection);
			controller.Move(moveDirectionWorld * Time.deltaTime);		
		}
	}

	private float perDis = 0f;
	/// <summary>
	/// While invincible, counts invincibleTime down and restarts the blink whenever the previous
	/// cycle has finished; once time runs out, StopPlayerBlink restores visibility. The blink is
	/// started by name, so StopCoroutine with the same name can cancel it.
	/// </summary>
	void UpdateEffect()
	{
		if (invincible) {
			invincibleTime -= Time.deltaTime;
			if (invincibleTime < 0)
			{
				StopPlayerBlink();
			}
			if(isInvisible) StartCoroutine("PlayerBlink");
		}
	}

	/// <summary>
	/// One blink cycle: the renderers are hidden for 0.1 s, then shown for 0.4 s before another
	/// cycle may start, giving a 0.5 s period.
	/// </summary>
	IEnumerator PlayerBlink()
	{
		isInvisible = false;
		
		for(int i = 0; i < skinnedMeshRenderers.Length; i++)
		{
			skinnedMeshRenderers[i].enabled = false;
		}
		
		yield return new WaitForSeconds(0.1f);
		
		for(int i=0;i<skinnedMeshRenderers.Length;i++)
		{
			skinnedMeshRenderers[i].enabled = true;
		}
		
		yield return new WaitForSeconds(0.4f);
		
		isInvisible = true;
	}

	/// <summary>
	/// Ends invincibility at once and forces every renderer back on, so a blink stopped mid-cycle
	/// never leaves the model hidden.
	/// </summary>
	void StopPlayerBlink () {
		invincible = false;
		invincibleTime = 0;
		for(int i = 0; i < skinnedMeshRenderers.Length; i++)
		{
			skinnedMeshRenderers[i].enabled = true;
		}
		StopCoroutine("PlayerBlink");
		isInvisible = true;
	}
	void UpdateData()
	{
		// Per-frame travel scaled by 0.1; distance gets a quarter of it and score gets twice it.
		// Example: a speed of 60 at 0.02 s gives 0.12, adding 0.03 distance and 0.24 score.
		perDis = controller.velocity.magnitude * Time.deltaTime * 0.1f;

		distance += perDis * 0.25f;
		score += perDis * 2f;
	}

	void UpdateObstacle(){
		// Casts 5 units forward from one unit above the feet, with the mask 1 << 8 selecting only
		// layer 8, and kills the player when the hit is closer than 1.5.
		if (Physics.Raycast (transform.position+transform.up, transform.forward, out rayHit, 5, 1 << 8)) {
			Debug.LogWarning(rayHit.transform.name+"   "+rayHit.distance);
			if(rayHit.distance < 1.5f){
				SetDead(DeadMode.Dead);
			}
		}
		Debug.DrawLine (transform.position, transform.position + transform.forward * 10);
	}

	/// <summary>
	/// Places the player on the spline at splineTime and eases its rotation toward the spline's,
	/// then adds lane, jump and slide offsets on top. In Fly or FlyCaihong it adds splineFlyOffY,
	/// which flyOffsetY keeps changing but which is never allowed below 20.
	/// </summary>
	void SplineRun()
	{
		splineTime += Time.deltaTime;

		if(Master.gameMode == GameMode.Fly || Master.gameMode == GameMode.FlyCaihong)//这个判断用来选择飞行前进时是否继续ui 上浮
		{
			splineFlyOffY += flyOffsetY * Time.deltaTime;
			if(splineFlyOffY <= 20) 
			{
				splineFlyOffY = 20;
			}
			transform.position = splineCtrl.getPointAtTime (splineTime) + new Vector3(0, splineFlyOffY, 0);
		}
		else
		{
			transform.position = splineCtrl.getPointAtTime (splineTime);
		}
		// The lerp factor grows with speed, so faster runners turn onto the spline faster.
		transform.rotation = Quaternion.Lerp (transform.rotation, splineCtrl.getQuaternionAtTime (splineTime), Time.deltaTime * speed);
		splinePos = splineCtrl.getPointAtTime(splineTime);
		
		// These three add offsets to the position just written, so they must run after it in each
		// frame.
		applyShift();
		applyJump();
		applySlide();
	}


	/// <summary>
	/// Moves forward with the controller, then steers from gestures in the modes that allow it.
	/// playTime rises before the early return, so it keeps counting even while isMonkeyJumpTempFlag
	/// holds the player still.
	/// </summary>
	void NormalRun()
	{
		playTime += Time.deltaTime;
		
		if(isMonkeyJumpTempFlag) return;
		
		moveDirectionWorld = transform.TransformDirection (moveDirection);
		CollisionFlags flag = controller.Move (moveDirectionWorld * Time.deltaTime);
		
		if (Master.gameMode == GameMode.Normal || Master.gameMode == GameMode.KingKong || Master.gameMode == GameMode.Baozou || BearGameManager.getInstance().mInf.IsGuide()) {
			applyNormalShift();
			applyNormalJump();
			applyNormalSlide();	
		}
		else if (Master.gameMode == GameMode.SlowDown)
		{
			// SlowDown ignores gestures and runs at 0.2 times speed.
			moveDirection = new Vector3(0, 0, speed * speedMulti());
		}
		
		// When grounded and not jumping, drops any vertical component and restores the forward
		// speed for the current mode.
		if (controller.isGrounded && !isJump) {
			moveDirection = new Vector3(0, 0, speed * speedMulti());
		}
		if (Master.gameMode == GameMode.Baozou)
			CreateAccSpark (1f);
	}
	
	public Vector3 preLocation;
	private int cantMoveCount = 0;
	/// <summary>
	/// Counts run time, enforces the competition time limit, and, from the frame's forward
	/// displacement, either adds distance and score or detects a stall. It returns early in
	/// KingKong and in guide runs, so neither stall deaths nor distance and score gains happen
	/// there.
	/// </summary>
	void calcMotion () {
		if(!BearGameManager.getInstance().mInf.IsGuide())
			RunTime += Time.deltaTime;
		// 需要判断当前你是否需要比赛
		if (!BearGameManager.getInstance().mInf.IsGuide() && BearGameManager.getInstance().mInf.isJoinCompetition ()) {
			// Reaching the limit ends the run like a death but without PlayDieAnim, so no revival
			// route runs; the pre-death UI is shown with true.
			if(RunTime >= totleTime)
			{
				life = 0;
				Master.gameState = GameState.Die;
				deadMode = DeadMode.Dead;
				MusicManager.self.PauseBackMusic();
				BearGameManager.getInstance().mInf.DisableAll();
				
				if (flyer != null) {
					DispatchFlyer ();
					Destroy(flyer);
					flyer = null;
				}
				
				BearGameManager.getInstance().mInf.ShowPreDieUI(true);
				
				// This PlayerPrefs flag records whether the time limit ended the run: it is set to
				// 1 here and to 0 on every other competition frame.
				PlayerPrefs.SetInt("isShowFuckCount",1);
			}
			else
			{
				PlayerPrefs.SetInt("isShowFuckCount",0);
				// Example: at a RunTime of 100, the UI is given 1700 seconds left.
				if(RunTime >= tipTime)
				{
					BearGameManager.getInstance().mInf.showLimitTime(totleTime - RunTime);
				}
			}
		}
		
		if (Master.gameMode == GameMode.KingKong||BearGameManager.getInstance().mInf.IsGuide() ) {
			return;
		}
		
		// 防止出现玩家停在那不动的情况
		if(BearGameManager.getInstance().mInf.IsGuide ()) return;
		// Displacement since the last frame, projected on the facing direction; moving sideways or
		// backwards counts as no progress.
		Vector3 forward = transform.position - preLocation;
		preLocation = transform.position;
		float curr = Vector3.Dot (transform.forward, forward);
		// The clamp caps a single frame's credit at 10, so a sudden large change in position adds
		// at most 0.8 distance and 1.6 score.
		if (curr > 10)
			curr = 10;
		// Five consecutive frames with under a tenth of the frame's set travel (speed times the
		// mode's multiplier) count as stuck and kill the player. Invincibility still prevents it,
		// because SetDead checks it.
		if (curr < 0.1f * speed * speedMulti() * Time.deltaTime) {
			cantMoveCount ++;
			if(cantMoveCount >= 5)
			{
				print("cantMoveCount >= 3");
				if(!BearGameManager.getInstance().mInf.IsGuide())
					SetDead (DeadMode.Dead);
				cantMoveCount = 0;
			}
		} else {
			cantMoveCount = 0;
			// Example: moving 0.5 forward in a frame adds 0.04 distance and 0.08 score through the
			// encoded properties.
			Distance += curr * 0.08f;
			Score += curr * 0.16f;
		}
	}
	
	/// <summary>
	/// Chosen by StartFly: type 1 uses flyerPrefab and the fall-off sequence in End, while types 2
	/// and 3 use flyerPrefab3.
	/// </summary>
	public int flyType = 1;
	
	private FlyState flyState;
	
	private float flySpeed;
	private float flyGravity;
	
	/// <summary>
	/// upTime after which the Forward phase turns into End.
	/// </summary>
	private float flyTime = 5f;
	
	private float upTime;
	
	/// <summary>
	/// Current vertical speed of the flight; SplineRun also integrates it into splineFlyOffY.
	/// </summary>
	private float flyOffsetY =0f;

	/// <summary>
	/// Runs the flight phases on upTime: Up rises at flySpeed - 0.5 * flyGravity * upTime until
	/// that reaches zero, Forward holds height until upTime passes flyTime, End releases the flyer,
	/// and Down falls at -flyGravity * (upTime - flyTime) until grounded, then calls EndFly.
	/// Example: a flySpeed of 20 and a flyGravity of 10 peak at an upTime of 4.
	/// </summary>
	void Fly()
	{
		flyedTime += Time.deltaTime;
		
		CreateAccSpark();
		
		moveDirection = new Vector3(0, 0, speed * speedMulti());
		upTime += Time.deltaTime;
		
		switch(flyState)
		{
		case FlyState.Up:
			flyOffsetY = flySpeed - 0.5f*flyGravity*upTime;
			moveDirection += new Vector3(0, flyOffsetY, 0);
			if(flyOffsetY <= 0)
			{
				flyState  = FlyState.Forward;
			}
			
			// The first camera value swings with a sine over the first second of the rise: type 1
			// goes 1 → 1.3 → 0.7 (sine from 0 to 1.5π), matching Forward's 0.7, and other types
			// ease 1 → 1.5, matching Forward's 1.5.
			if(flyType == 1) CameraFollow.self.SetCameraAttri(1f + Mathf.Sin(Mathf.Min(1f, upTime) * Mathf.PI*1.5f)*0.3f, 1.5f);
			else CameraFollow.self.SetCameraAttri(1f + Mathf.Sin(Mathf.Min(1f, upTime)*Mathf.PI*0.5f)*0.5f, 2f);
			
			break;
		case FlyState.Forward:
			if(upTime > flyTime)
			{
				flyState  = FlyState.End;
			}
			
			if(flyType == 1) CameraFollow.self.SetCameraAttri(0.7f, 1.5f);
			else CameraFollow.self.SetCameraAttri(1.5f, 2f);
			
			break;
		case FlyState.End:
			Debug.LogWarning("FlyState.End:" + flyType);
			// Type 1, when not MonkeyKing, stays in End for 1.3 s playing the fall-off, then
			// destroys the flyer after a 1 s delay; every other case goes to Down at once.
			if(flyType == 1 && !BearGameManager.getInstance().mInf.IsMonkeyKing())
			{
				CameraFollow.self.SetCameraAttri(0.7f + Mathf.Sin(Mathf.Min(1f, upTime - flyTime)*Mathf.PI*0.5f)*0.3f, 0.8f);
				
				flyer.GetComponent<FlyerControl>().PlayFallOff();
				modeCtrl.PlayEndFly();
				
				if(upTime > flyTime + 1.3f)
				{
					flyState = FlyState.Down;
					// The flyer stays referenced, so Down keeps lifting it until the delayed
					// destroy takes effect.
					Destroy(flyer,1f);
					DispatchFlyer();
					SetInvincible(5f);
				}
			}
			else
			{
				flyState = FlyState.Down;
				DispatchFlyer();
				Destroy(flyer);
				flyer = null;
				
				SetInvincible(5f);
				modeCtrl.PlayEndFly ();
			}
			break;
		case FlyState.Dispatch:
			flyer.transform.localPosition = new Vector3(0, upTime, 0);
			break;
		case FlyState.Down:
			
			if(flyer!=null) flyer.transform.localPosition = new Vector3(0, (upTime - flyTime) * 2, 0);
			
			// Example: with a flyGravity of 10, one second after flyTime the vertical speed is
			// -10.
			flyOffsetY = -flyGravity*(upTime - flyTime);
			moveDirection += new Vector3(0, flyOffsetY, 0);
			
			if(controller.isGrounded)
			{
				SetInvincible(3f);
				CameraFollow.self.SetCameraAttri(1, 1);
				EndFly();
			}
			break;
		}
		
		moveDirectionWorld = transform.TransformDirection (moveDirection);
		
		// On a spline, SplineRun owns the position, so here Fly only advances its state.
		if(!isSpline) controller.Move (moveDirectionWorld * Time.deltaTime);
		applyNormalShift();
	}

	/// <summary>
	/// Moves the role from a flyer attach point back to the player's own transform at zero offset;
	/// it must run before the flyer is destroyed, because destroying a parent also destroys the
	/// role under it.
	/// </summary>
	void DispatchFlyer()
	{
		role.transform.parent = tr;
		role.transform.localPosition = Vector3.zero;
		role.transform.localRotation = Quaternion.identity;
	}

	/// <summary>
	/// Returns to Normal: vertical speed becomes a small opposite fraction of curOffY, the flyer is
	/// removed and the camera is reset. upTime is zeroed because every timed mode shares it.
	/// </summary>
	void EndFly()
	{
		curOffY = -0.1f * curOffY;
		moveDirection.y = curOffY;
		Master.gameMode = GameMode.Normal;
		
		modeCtrl.canPlayRun = true;
		if(flyer != null)
		{
			Destroy(flyer);
			flyer = null;
		}
		upTime = 0;
		
		CameraFollow.self.SetCameraAttri(1, 1);
	}
	
	private float highJumpSpeed;
	private float highJumpGravity;
	
	public bool isHighJump = false;

	/// <summary>
	/// Adds a vertical speed of highJumpSpeed - 0.5 * highJumpGravity * upTime to the forward
	/// speed. A landing counts only after 1 s, so the still-grounded take-off frame cannot end the
	/// jump. After 8 s, upTime stops growing and no vertical term is added.
	/// </summary>
	void HighJump()
	{
		moveDirection = new Vector3(0, 0, speed * speedMulti ());
		
		if(upTime < 8f)
		{
			upTime += Time.deltaTime;
			float offoutY = highJumpSpeed - 0.5f *highJumpGravity*upTime;
			moveDirection += new Vector3(0, offoutY, 0);
			
			if(upTime > 1 && controller.isGrounded)
			{
				EndHighJump ();
			}
		}
		
		moveDirectionWorld = transform.TransformDirection (moveDirection);
		controller.Move (moveDirectionWorld * Time.deltaTime);
		applyNormalShift();
	}
	
	/// <summary>
	/// Resets jump state and animation, and also releases the shift lock taken when a monkey jump
	/// started.
	/// </summary>
	void EndHighJump()
	{

		isGrounded = true;
		curOffY = -0.1f * curOffY;
		moveDirection.y = curOffY;
		Master.gameMode = GameMode.Normal;
		if(isStartMonkeyJump)
		{
			isStartMonkeyJump = false;
			UnlockShift();
		}
		isHighJump = false;
		modeCtrl.isPlayHighJump = false;
		modeCtrl.StopHighJump();
		modeCtrl.playEndHighJump ();
		upTime = 0;
	}
	
	public bool isStartMonkeyJump = false;
	
	private float monkeyJumpForwardSpeed;
	private float monkeyJumpUpSpeed;
	private float monkeyJumpGravity;
	
	
	/// <summary>
	/// Works like HighJump, with an extra forward boost of monkeyJumpForwardSpeed - 0.8 *
	/// monkeyJumpGravity * upTime, clamped at zero so it never slows the base run. Example: a
	/// forward speed of 40 and a gravity of 10 stop boosting at an upTime of 5. Landing after 1 s
	/// returns to Normal directly, without calling EndHighJump.
	/// </summary>
	void MonkeyJump()
	{
		CreateAccSpark();
		
		isHighJump = true;
		moveDirection = new Vector3(0, 0, speed * speedMulti());
		
		if(upTime < 8f)
		{
			upTime += Time.deltaTime;
			float jumpUpSpeed = monkeyJumpUpSpeed - 0.5f* monkeyJumpGravity*upTime;
			float jumpForwardSpeed = Mathf.Clamp(monkeyJumpForwardSpeed - 0.8f * monkeyJumpGravity*upTime, 0, 1000f);
			moveDirection += new Vector3(0, jumpUpSpeed, 0);
			moveDirection += new Vector3(0, 0, jumpForwardSpeed);
			
			if(upTime > 1 && controller.isGrounded)
			{
				jumpUpSpeed = -0.1f* jumpUpSpeed;
				moveDirection.y = jumpUpSpeed;
				moveDirection.z = speed * speedMulti();
				Master.gameMode = GameMode.Normal;
				isHighJump = false;

				upTime = 0;
			}
		}
				
		moveDirectionWorld = transform.TransformDirection (moveDirection);
		controller.Move (moveDirectionWorld * Time.deltaTime);
		applyNormalShift();
	}
	
	private float accSpeed;
	private float accTime;
	/// <summary>
	/// Runs at speed * accSpeed until upTime reaches accTime, then returns to Normal, resets the
	/// camera and restores normal forward speed in that same frame.
	/// </summary>
	void Acc()
	{
		CreateAccSpark();
		
		moveDirection = new Vector3(0, 0, speed * accSpeed);
		
		if(upTime < accTime)
		{
			upTime += Time.deltaTime;
		}
		else
		{
			Master.gameMode = GameMode.Normal;	
			FairyControl.self.isFairySlide = false;
			CameraFollow.self.SetCameraAttri(1, 1);
			moveDirection = new Vector3(0, 0, speed * speedMulti());
		}
		
		moveDirectionWorld = transform.TransformDirection (moveDirection);
		controller.Move (moveDirectionWorld * Time.deltaTime);
		applyNormalShift();
	}
	
	/// <summary>
	/// Spawns a new speed effect on every call, parented to the main camera at a fixed local
	/// offset; Fly, MonkeyJump, Acc and Baozou runs call it every frame.
	/// </summary>
	private void CreateAccSpark(float yoff = 0){
		GameObject acc = Instantiate(accSpark,transform.position,Quaternion.identity) as GameObject;
		acc.transform.parent = Camera.mainCamera.transform;
		acc.transform.localPosition = new Vector3(0, -0.8f + yoff,30);
		acc.transform.localRotation = Quaternion.identity;
	}

	/// <summary>
	/// Mode factor applied to speed: Normal uses curSpeed / speed capped at 2 (curSpeed 9 with
	/// speed 6 gives 1.5, and 15 gives 2), SlowDown 0.2, Fly 2, Baozou 1.5, and every other mode 1.
	/// </summary>
	public float speedMulti()
	{
		if(Master.gameMode == GameMode.Normal)
		{
			return Mathf.Min(2f, curSpeed/speed);
		}
		else if(Master.gameMode == GameMode.SlowDown)
		{
			return 0.2f;
		}
		else if(Master.gameMode == GameMode.Fly)
		{
			return 2f;
		}
		else if(Master.gameMode == GameMode.Baozou)
		{
			return 1.5f;
		}
		else
			return 1f;
	}

	public float curOffX = 0f;
	private float curOffY = 0f;

	/// <summary>
	/// Consumes a Left or Right gesture. A layer-8 wall within 10 units on that side plays a bump;
	/// otherwise the lane index moves by one, unless it is already at the edge or the target is
	/// dirtPath. While shiftDirect is set, curOffX eases toward the lane and the position is
	/// rewritten from mapStartPoint. Either lock drops the gesture without any action.
	/// </summary>
	private void applyNormalShift()
	{	
		Debug.DrawLine(transform.position + transform.up * 5, transform.up * 5 + transform.position + transform.right.normalized * 5);
		if (m_gestureId == Gesture.Left) {
			m_gestureId = Gesture.None;
			if (isLockShift || isLockAction)
				return;
			if (Physics.Raycast (transform.position+transform.up*5 , -transform.right, out rayHit, 10, 1 << 8)) {
				Debug.LogWarning ("Bounce Back!!!");
				modeCtrl.playHitLeft ();
			}
			else{
				if(Master.gameMode == GameMode.Fly || Master.gameMode == GameMode.FlyCaihong)
				{
					if(flyer != null)
						flyer.SendMessage("TurnLeft",SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					if(!isHighJump && !isJump && !isSlide)
					{
						modeCtrl.playJumpLeft ();
						MusicManager.self.PlayShift();
					}
				}
				// A left move is allowed only from lanes 0 and 1, so curPath never drops below -1.
				// Example: at lane 0 with dirtPath -1, the move is refused and a hit animation
				// plays.
				if(curPath>= 0  && curPath - 1 != dirtPath)
				{
					curPath -= 1;
					shiftDirect = -1;
				}
				else 
				{
					if(!isHighJump && !isJump && !isSlide)	modeCtrl.playHitLeft ();
				}
				doingShiftTime = 4; 
			}
			
		} else if (m_gestureId == Gesture.Right) {
			m_gestureId = Gesture.None;
			if (isLockShift || isLockAction)
				return;
			if (Physics.Raycast (transform.position+transform.up, transform.right, out rayHit, 10, 1 << 8)) {
				Debug.LogWarning ("Bounce Back!!!");
				modeCtrl.playHitRight();
			}
			else{
				if(Master.gameMode == GameMode.Fly || Master.gameMode == GameMode.FlyCaihong)
				{
					if(flyer != null)
						flyer.SendMessage("TurnRight",SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					if(!isHighJump && !isJump && !isSlide)
					{
						modeCtrl.playJumpRight();
						MusicManager.self.PlayShift();
					}
				}
				// Mirrors the left case: a right move is allowed only from lanes -1 and 0, so
				// curPath never exceeds 1.
				if(curPath <= 0 && curPath +1 != dirtPath)
				{
					curPath += 1;
					shiftDirect = 1;
				}
				else 
				{
					if(!isHighJump && !isJump && !isSlide) modeCtrl.playHitRight ();
				}
				doingShiftTime = 4;
			}
			
		}
		
		if(shiftDirect != 0)
		{
			// The ease depends on frame time: with a shiftSpeed of 20 at 0.02 s, the factor is
			// 0.4, so 40% of the remaining gap closes per frame.
			curOffX = Mathf.Lerp(curOffX, curPath * MaxShift, Time.deltaTime * shiftSpeed);
			if(Physics.Raycast(transform.position , shiftDirect * transform.right, out rayHit, 10, 1 << 8))
			{
				if(rayHit.distance < 2)
				{
					Debug.Log("Bounce Back!!!");
					if(shiftDirect == 1) modeCtrl.playHitRight();
					else modeCtrl.playHitLeft();
					
					// Undoes the lane change and reverses direction, so the player eases back to
					// the lane it left.
					curPath -= shiftDirect;
					shiftDirect = -shiftDirect;
					
				}
			}	
			// The lane offset goes on the axis across the direction of travel: running mainly
			// along x writes z, and running along z writes x, each from mapStartPoint plus curOffX
			// along the right vector.
			if(Mathf.Abs(moveDirectionWorld.x) > speed/2)
			{
				transform.position = new Vector3(transform.position.x, transform.position.y, mapStartPoint.z + curOffX*Vector3.Normalize(transform.right).z);
			}
			else if(Mathf.Abs(moveDirectionWorld.z) > speed/2)
			{
				transform.position = new Vector3(mapStartPoint.x + curOffX*Vector3.Normalize(transform.right).x, transform.position.y, transform.position.z);
			}
			
			onPlayerShift();
		}
		
		// Snaps once within 0.05 of the target, because the lerp never reaches it exactly; this
		// ends the shift and clears shiftDirect.
		if(shiftDirect != 0 && Mathf.Abs(curOffX - curPath * MaxShift) < 0.05f)
		{
			curOffX = curPath * MaxShift;
			shiftDirect = 0;
			if(Mathf.Abs(moveDirectionWorld.x) > speed/2)
			{
				transform.position = new Vector3(transform.position.x, transform.position.y, mapStartPoint.z + curOffX*Vector3.Normalize(transform.right).z);
			}
			else if(Mathf.Abs(moveDirectionWorld.z) > speed/2)
			{
				transform.position = new Vector3(mapStartPoint.x + curOffX*Vector3.Normalize(transform.right).x, transform.position.y, transform.position.z);
			}
		}
		
		fairyPos = transform.position;
	}
	
	private float doingJumpTime = 0f;
	/// <summary>
	/// An Up gesture on the ground starts a jump, and vertical speed then follows jumpSpeed - 0.5 *
	/// gravity * t; with 8 and 20, the jump peaks at t = 0.8. A landing counts only after 0.5 s. In
	/// the air without a jump, gravity accumulates; on the ground, y is held at -10 to keep
	/// contact.
	/// </summary>
	private void applyNormalJump()
	{
		if(m_gestureId == Gesture.Up) 
		{
			if (isLockAction) {
				m_gestureId = Gesture.None;
				return;
			}	
			if(!isJump && isGrounded)
			{
				isSlide = false;
				
				FairyControl.self.isFairyJump = true;
				isJump = true;
				playerState = PlayerState.jump;
				doingJumpTime = 0;
				if(hunter.activeSelf) hunterControl.DoJump();

				MusicManager.self.PlayJump();

			}
			else if(doingJumpTime < 0.6f)
			{
				m_gestureId = Gesture.None;
			}
		}
		
		if(controller.isGrounded && doingJumpTime > 0.5f)
		{
			Debug.Log("touch ground!");
			isGrounded = true;
			doingJumpTime = 0f;
			isJump = false;
		}
		
		if(isJump)
		{
			doingJumpTime += Time.deltaTime;
			moveDirection.y = jumpSpeed - 0.5f*gravity*doingJumpTime;
			isGrounded = false;
		}
		else if(!controller.isGrounded)
		{
			moveDirection.y -= gravity*Time.deltaTime;
		}
		else
		{
			moveDirection.y = -10f;
			isJump = false;
		}
	}

	/// <summary>
	/// A Drag gesture starts a slide and cancels any jump. The slide lasts as long as the Slide
	/// animation, with a downward speed that starts at -100 so the player is pressed to the ground.
	/// Drags during the first 0.6 s are dropped, and later ones stay pending.
	/// </summary>
	private void applyNormalSlide()
	{
		if(m_gestureId == Gesture.Drag)
		{
			if (isLockAction) {
				m_gestureId = Gesture.None;
				return;
			}
			if(!isSlide)
			{
				isSlide = true;
				FairyControl.self.isFairySlide = true;
				if(isJump)
				{
					isJump = false;
				}
				doingSlideTime = 0f;
				m_gestureId = Gesture.None;
				if(hunter.activeSelf) hunterControl.DoSlide();
			}
			else if(doingSlideTime < 0.6f)
			{
				m_gestureId = Gesture.None;
			}
		}

		if(isSlide)
		{
			doingSlideTime += Time.deltaTime;
			if(doingSlideTime > modeCtrl.ani["Slide"].length)
			{
				isSlide = false;
			}
			moveDirection.y = -100 - 0.5f*gravity*doingSlideTime ;
			if (controller.isGrounded) {
				isGrounded = true;
				doingJumpTime = 0f;
			}
		}
	}
	
	/// <summary>
	/// Lane change on a spline: steps curPath within -1..1 while skipping dirtPath, then eases
	/// curOffX and adds it along the right vector to the point that SplineRun has just set.
	/// </summary>
	void applyShift()
	{
		if(m_gestureId == Gesture.Left && !isLockShift)
		{
			if (isLockShift)
				return;

			if(curPath >= 0  && curPath - 1 != dirtPath) curPath -- ;
			if(curPath < -1) curPath = -1;
			
			m_gestureId = Gesture.None;
			modeCtrl.playJumpLeft();
		}
		else if(m_gestureId == Gesture.Right && !isLockShift)
		{
			m_gestureId = Gesture.None;
			if(curPath <=0 && curPath + 1 != dirtPath) curPath ++;
			if(curPath > 1)	curPath = 1;
			
			modeCtrl.playJumpRight();
		}

		curOffX = Mathf.Lerp(curOffX, curPath * MaxShift, Time.deltaTime * shiftSpeed);
		// Adds rather than sets the position, which works only because SplineRun rewrites the
		// position from the spline earlier in each frame.
		transform.position += transform.right * curOffX;
		
		fairyPos = transform.position;
	}
	
	/// <summary>
	/// Jump on a spline: the lift jumpSpeed - 0.3 * gravity * t, times t, is added to the position
	/// each frame, and the jump ends when the lift reaches zero, at about 1.33 s with 8 and 20. No
	/// downward pull is needed, because SplineRun resets the height from the spline.
	/// </summary>
	void applyJump()
	{
		if(m_gestureId == Gesture.Up && !isJump)
		{
			FairyControl.self.isFairyJump = true;
			Debug.Log("isJump:"+isJump);
			isJump = true;
			doingJumpTime = 0;
			m_gestureId = Gesture.None;
			MusicManager.self.PlayJump();
		}
		
		if(isJump)
		{
			doingJumpTime += Time.deltaTime;
			float temp = jumpSpeed - 0.3f * gravity * doingJumpTime;

			if(temp <= 0)
			{
				temp = 0;
				isJump = false;
			}
			transform.position += transform.up.normalized * temp * doingJumpTime;
		}
	}

	/// <summary>
	/// Slide on a spline: lasts 1 s and lowers the role model itself, not the player, with a
	/// quadratic drop floored at local y 0.
	/// </summary>
	void applySlide()
	{
		if(m_gestureId == Gesture.Drag && !isJump && !isSlide)
		{
			FairyControl.self.isFairySlide = true;
			isSlide = true;
			doingSlideTime = 0f;
			m_gestureId = Gesture.None;
		}
		
		if(isSlide)
		{
			doingSlideTime += Time.deltaTime;
			if(doingSlideTime > 1f)
			{
				isSlide = false;
			}
			float temp = role.transform.localPosition.y - 0.5f*gravity*doingSlideTime*doingSlideTime;
			if(temp <= 0) 
			{
				temp = 0;
			}
			role.transform.localPosition = new Vector3(0, temp, 0);

		}
	}
	
	/// <summary>
	/// Picks one animation per frame by priority: mode-specific animations first, then jump (unless
	/// in a high jump), slide, high jump, monkey hang, and running otherwise. In flight, the fly
	/// animation is skipped during the Dispatch and Down phases.
	/// </summary>
	void applyAnimation () {
		if(Master.gameMode == GameMode.Baozou)
		{
			modeCtrl.PlayDriveTiger();
		}
		else if(Master.gameMode == GameMode.SlowDown)
		{
			modeCtrl.playSlowWalk();
		}
		else if(Master.gameMode == GameMode.Acc)
		{
			modeCtrl.ani.Play("Acc");
		}
		else if(Master.gameMode == GameMode.Titan)
		{
			modeCtrl.ani["Titan"].speed = 1f;
			modeCtrl.ani.Play("Titan");
		}
		else if(Master.gameMode == GameMode.MonkeyJump)
		{
			modeCtrl.PlayJumpInSky();
		}
		else if(Master.gameMode == GameMode.Fly || Master.gameMode == GameMode.FlyCaihong)
		{
			if(flyState != FlyState.Dispatch && flyState != FlyState.Down) 
				modeCtrl.playFly();
		}
		else if(!isHighJump && isJump)
		{
			modeCtrl.playJump();
		}
		else if(isSlide)
		{
			modeCtrl.playSlide();
		}
		else if(isHighJump)
		{
			modeCtrl.playHighJump();
		}
		else if(isStartMonkeyJump)
		{
			modeCtrl.ani["MonkeyHang"].speed = 2f;
			modeCtrl.ani.Play("MonkeyHang");
		}
		else
		{
			modeCtrl.playRun();
		}
	}
	
	/// <summary>
	/// Turns spline following on or off and restarts at a splineTime of 0; in Fly, it stores the
	/// current height above the spline's start in splineFlyOffY, so the flight does not snap down
	/// onto the spline.
	/// </summary>
	public void SetSplineController(bool _isSpline, SplineController _splineControl = null)
	{
		isSpline = _isSpline;
		splineCtrl = _splineControl;
		if(splineCtrl != null) 
		{
			splineCtrl.Setup(false);
			
			if(Master.gameMode == GameMode.Fly)
			{
				splineFlyOffY = tr.position.y - splineCtrl.GetComponent<SplineController>().getPointAtTime(0).y;
			}
		}
		
		splineTime = 0;
	}
	
	/// <summary>
	/// Records a map segment's start as mapStartPoint and sets only x, to that point plus the
	/// current lane offset. Example: curPath 1, MaxShift 1, a right vector of +x and pos.x 50 give
	/// x = 51.
	/// </summary>
	public void AdjustPlayerPos(Vector3 pos)
	{
		mapStartPoint = pos;
		transform.position = new Vector3((pos+MaxShift *curPath* Vector3.Normalize( transform.right)).x, transform.position.y, transform.position.z); 
	}

	// 刷新游戏中人物的转向与跳跃等
	public void SetGestureId (Gesture _gesture) {
		m_gestureId = _gesture;
	}
	
	public Gesture GetGestureId () {
		return m_gestureId;
	}
	
	
	public void StartFIFA()
	{
	}
	
	/// <summary>
	/// Leaves the FIFA section by putting the camera and player back at beforeCaiHongPos and
	/// beforeCaiHongRot, then moving the player 50 units along the restored facing into the centre
	/// lane with 3 s of invincibility. Shifting stays locked while the player is moved.
	/// </summary>
	public void EndFIFA()
	{
		self.LockShift (0);
		isEnterFIFA = true;
		dirtPath = -2;
		shiftDirect = 0;
		accTime = 0f;
		SetInvincible(3);
		Camera.main.transform.position = beforeCaiHongPos;
		Camera.main.transform.localEulerAngles = tr.localEulerAngles =  beforeCaiHongRot;
		mapStartPoint = this.beforeCaiHongPos;
		this.tr.position = new Vector3(beforeCaiHongPos.x, beforeCaiHongPos.y, beforeCaiHongPos.z);
		this.tr.position += tr.forward * 50;
		curPath = 0;
		curOffX = 0;
		curOffY = 0;
		self.UnlockShift ();
	}
	
	public void StartCaiHong()
	{
		
	}
	
	/// <summary>
	/// Does the same restore as EndFIFA, but first returns the role from the flyer and ends the
	/// flight.
	/// </summary>
	public void EndCaiHong()
	{
		self.LockShift (0);
		DispatchFlyer ();
		EndFly ();
		dirtPath = -2;
		shiftDirect = 0;
		accTime = 0f;
		if (flyer)
			Destroy (flyer);
		SetInvincible(3f);
		Camera.main.transform.position = beforeCaiHongPos;
		Camera.main.transform.localEulerAngles = tr.localEulerAngles =  beforeCaiHongRot;
		mapStartPoint = this.beforeCaiHongPos;
		this.tr.position = new Vector3(beforeCaiHongPos.x, beforeCaiHongPos.y, beforeCaiHongPos.z);
		this.tr.position += tr.forward * 50;
		curPath = 0;
		curOffX = 0;
		curOffY = 0;
		self.UnlockShift ();
	}

	/// <summary>
	/// Enters Fly: resets the phase timing, spawns the flyer prefab for MonkeyKing or for the given
	/// type, hangs the role on its attach point, then grants 1 s of invincibility. Role id 8 on
	/// types 2 and 3, and role id 9 on type 1, get their own offsets.
	/// </summary>
	public void StartFly(float speed, float gravity, float time, int type = 1)
	{
		flyType = type;
		
		flyState = FlyState.Up;
		flySpeed = speed;
		flyGravity = gravity;
		flyTime = time;
		upTime = 0;
		isHighJump = isJump = isSlide  = false;
		Master.gameMode = GameMode.Fly;
		if(BearGameManager.getInstance().mInf.IsMonkeyKing())
			flyer = (GameObject)Instantiate(flyerPrefab2, Vector3.zero, Quaternion.identity);	
		else if (type == 1)
			flyer = (GameObject)Instantiate(flyerPrefab, Vector3.zero, Quaternion.identity);	
		else if (type == 3 || type == 2)
			flyer = (GameObject)Instantiate(flyerPrefab3, Vector3.zero, Quaternion.identity);
		flyer.transform.parent = tr;
		flyer.transform.localPosition = Vector3.zero;
		flyer.transform.localRotation = Quaternion.identity;
		
		if(BearGameManager.getInstance().mInf.IsMonkeyKing())
		{
			role.transform.parent = flyer.transform.FindChild("yun_01");
			role.transform.localPosition = new Vector3(-11.85f, 0.42f, 5.33f);
		}
		else
		{
			if(type == 1)
				role.transform.parent = FindChildRecursively(flyer.transform, "bashou001");
			else 
				role.transform.parent = FindChildRecursively(flyer.transform, "bashou");
			
			if((type == 3||type == 2) && BearGameManager.getInstance().mInf.GetRoleId() == 8)
			{
				role.transform.localPosition = new Vector3(0f,0f,0.4f);
			}
			else
			{
				role.transform.localPosition = Vector3.zero;
				if(type == 1 && BearGameManager.getInstance().mInf.GetRoleId () == 9)
				{
					role.transform.localPosition = new Vector3(0,-3,0);
				}
			}
		}

		SetInvincible(1f);
	}

	/// <summary>
	/// Restarts a high jump from zero with the new speed and gravity, and stores the interrupted
	/// mode in Master.preGameMode.
	/// </summary>
	public void StartHighJump(float speed, float gravity)
	{
		EndHighJump();	//如果之前有高跳从新开始需要停止
		
		modeCtrl.ani.Stop();
		highJumpSpeed = speed;
		highJumpGravity = gravity;
		upTime = 0;
		isSlide = false;
		isJump = false;
		isHighJump = true;
		Master.preGameMode = Master.gameMode;
		Master.gameMode = GameMode.HighJump;
		modeCtrl.playHighJump();
	}

	/// <summary>
	/// upTime is shared with the other timed modes, so starting any of them restarts its clock.
	/// </summary>
	public void StartMonkeyJump(float fSpeed, float uSpeed, float gravity)
	{
		Master.gameMode = GameMode.MonkeyJump;
		monkeyJumpForwardSpeed = fSpeed;
		monkeyJumpUpSpeed = uSpeed;
		monkeyJumpGravity = gravity;
		modeCtrl.playHighJump();
		upTime = 0;
		isJump = false;
	}

	/// <summary>
	/// Acc runs until upTime reaches time, then returns to Normal by itself.
	/// </summary>
	public void StartAcc(float speed, float time)
	{
		Master.gameMode = GameMode.Acc;
		FairyControl.self.isFairySlide = true;
		accSpeed = speed;
		accTime = time;
		upTime = 0;
		isJump = false;
		CameraFollow.self.SetCameraAttri(1.5f, 1);
	}

	public void StartTitan()
	{
		StartCoroutine("GrowUp");
	}
	
	/// <summary>
	/// Titan sets speed to 80 at once and moves the camera only after the GrowUp animation has
	/// played through.
	/// </summary>
	IEnumerator GrowUp()
	{
		Master.gameMode = GameMode.Titan;
		speed = 80f;
		animation.Play("GrowUp");
		yield return new WaitForSeconds(animation["GrowUp"].length);
		Camera.mainCamera.GetComponent<CameraFollow>().SetDistance(90);
		Camera.mainCamera.GetComponent<CameraFollow>().SetHeight(20);
	}
	
	/// <summary>
	/// Single entry point for every death, ignored when already dead or while invincible. It zeroes
	/// life, stops the music and game systems, frees the role from any flyer, counts the death and
	/// starts PlayDieAnim. The hunter appears only for DeadMode.Dead outside the guide and
	/// KingKong.
	/// </summary>
	public void SetDead(DeadMode _deadMode = DeadMode.Dead)
	{
		if(Master.gameState != GameState.Die && !invincible)
		{
			life = 0;
			Master.gameState = GameState.Die;
			deadMode = _deadMode;
			MusicManager.self.PauseBackMusic();
			
			BearGameManager.getInstance().mInf.DisableAll();
			
			if(flyer != null)
			{
				DispatchFlyer();
				Destroy(flyer);
			}
			if(BearGameManager.getInstance().mInf.IsGuide()) BearGameManager.getInstance().mInf.GuideUIHide();
			
			StartCoroutine("PlayDieAnim", deadMode);
			
			BearGameManager.getInstance().mInf.AddDeadNum ();
			
			if(!BearGameManager.getInstance().mInf.IsGuide() && _deadMode == DeadMode.Dead && Master.gameMode != GameMode.KingKong)
			{
				hunter.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// After 2 s, revival is tried in order: the guide (unless fallen below minHeight), one pet
	/// revive, one revive for role ids 6, 7 and 8, then one death relay to the chosen relay role.
	/// Otherwise the pre-death UI or auto-survival follows.
	/// </summary>
	IEnumerator PlayDieAnim (DeadMode deadMode) {
		deadNum ++;
		// The second argument is false only for role id 8.
		MusicManager.self.PlayDead(deadMode,!(BearGameManager.getInstance().mInf.GetRoleId () == 8));
		
		modeCtrl.playDie(deadMode);
		yield return new WaitForSeconds(2);
		
		if(BearGameManager.getInstance().mInf.IsGuide() && tr.position.y > minHeight)
		{
			PlayerControl.self.SurrectionPlayer();
		}
		else if(BearGameManager.getInstance().mInf.IsSurrection() && petReviveNum == 0)
		{
			PlayerControl.self.SurrectionPlayer();
			petReviveNum ++;
		}
		else if((BearGameManager.getInstance().mInf.GetRoleId() == 6 || BearGameManager.getInstance().mInf.GetRoleId() == 7 || BearGameManager.getInstance().mInf.GetRoleId() == 8) && roleReviveNum == 0)
		{
			PlayerControl.self.SurrectionPlayer();
			roleReviveNum ++;
		}
		else if(deathRelayNum == 0 && (relayData = BearGameManager.getInstance().mInf.getDeathRelayData()) != null && relayData.isCanRelay)
		{
			createRole(relayData.relayModel);
			PlayerControl.self.SurrectionPlayer();
			deathRelayNum ++;
		}
		else
		{
			if (isAutoSuss) {
				BearGameManager.getInstance().mInf.OnSusuivalSuccuss();
			}else{
				BearGameManager.getInstance().mInf.ShowPreDieUI(false);
			}
		}
	}
	
	/// <summary>
	/// Overwrites the timer rather than extending it: SetInvincible(1) during 5 s of invincibility
	/// leaves 1 s.
	/// </summary>
	public void SetInvincible(float time)
	{
		invincible = true;
		invincibleTime = time;
	}
	
	/// <summary>
	/// A stumble brings the hunter on screen, except while riding the tiger in Baozou.
	/// </summary>
	public void TripByObstacle()
	{
		if(Master.gameMode != GameMode.Baozou)
		{
			hunter.SetActive(true);
			hunterControl.SetState ( HunterState.IntoScreen );
		}
	}

	/// <summary>
	/// Revives the player: clears the locks, blocked lane, hunter and movement state, restores
	/// life, and returns to Normal with the Resume state. Guide runs go back to surrectionPoint and
	/// surrectionPath; otherwise MapManager places the player, except after a KingKong death, where
	/// themeMapCount drops by 3. Outside the guide, 3 s of invincibility follow.
	/// </summary>
	public void SurrectionPlayer()
	{
		BearGameManager.getInstance().mInf.SetGameDistances();
		BearGameManager.getInstance().mInf.AddSusuivalCount ();
		UnlockShift ();
		UnLockAction ();
		UnDeletePath ();
		hunter.gameObject.SetActive (false);
		
		isJump = false;
		isSlide = false;
		isGrounded = true;
		doingJumpTime = 0.0f;
		doingSlideTime = 0.0f;
		Master.gameState = GameState.Resume;
		// preGameMode keeps the mode at death so that the KingKong branch below can see it.
		Master.preGameMode = Master.gameMode;
		Master.gameMode = GameMode.Normal;
		life = BearGameManager.getInstance().mInf.GetCurLife ();
		curPath = 0;
		curOffX = 0;
		m_gestureId = Gesture.None;
		
		if(BearGameManager.getInstance().mInf.IsGuide())
		{
			curPath = surrectionPath;
			tr.rotation = Quaternion.identity;
			tr.position = surrectionPoint;
		}
		else if(Master.preGameMode != GameMode.KingKong)
		{
			MapManager.self.SurrectionPlayer();
		}
		else
		{
			MapManager.self.themeMapCount -= 3;
		}
		
		if(tigerDrive) EndDriverTiger();
		if(flyer != null)
		{
			Destroy(flyer);
			flyer = null;
		}

		MapManager.self.destroyFuliRoad();
		SetSplineController(false, null);
		modeCtrl.playNormalRun();
		
		if(!BearGameManager.getInstance().mInf.IsGuide())
			self.SetInvincible(3);
		
		BearGameManager.getInstance().mInf.ResumeGame();
		
		CameraFollow.self.Init();
		CameraFollow.self.SetCameraAttri(1,1);
	}
	
	//handle control
	public void MoveLeft(){
		SetGestureId(Gesture.Left);
	}
	
	public void MoveRight(){
		SetGestureId(Gesture.Right);
	}
	
	
	/// <summary>
	/// isLockShift blocks lane changes; isLockAction blocks jumps and slides, and on normal ground
	/// also blocks lane changes.
	/// </summary>
	private bool isLockShift = false;
	private bool isLockAction = false;
	/// <summary>
	/// Blocks lane changes until UnlockShift; Init, DestroyAll, SurrectionPlayer and EndHighJump
	/// after a monkey jump release it.
	/// </summary>
	public void LockShift(int path = 0)
	{	
		isLockShift = true;
	}
	
	public void LockAction()
	{
		isLockAction = true;
	}
	
	public void UnLockAction()
	{
		isLockAction = false;
	}
	
	/// <summary>
	/// Marks a lane that shifts will not move into; -2, or any value outside -1..1, blocks nothing.
	/// </summary>
	public void DeletePath(int path)
	{
		dirtPath = path;
	}
	
	public void UnDeletePath()
	{
		dirtPath = -2;
	}
	
	public void UnlockShift()
	{
		isLockShift = false;
	}
	
	Hashtable avoidObstacles;
	Hashtable reachItems;

	/// <summary>
	/// Counts how many times each obstacle id has been avoided in this run; Init recreates the
	/// table.
	/// </summary>
	public void AvoidObstacles(int id){
		if (avoidObstacles.ContainsKey (id))
			avoidObstacles [id] = 1 + (int)avoidObstacles [id];
		else
			avoidObstacles.Add (id, 1);
		Debug.Log (avoidObstacles);
	}

	/// <summary>
	/// Returns 0 for ids never recorded.
	/// </summary>
	public int GetAvoidObstacle(int id){
		if(avoidObstacles.ContainsKey(id))
			return (int)avoidObstacles[id];
		else
			return 0;
	}

	public void ReachItems(int id){
		if (reachItems.ContainsKey (id))
			reachItems [id] = 1 + (int)reachItems [id];
		else
			reachItems.Add (id, 6);
		Debug.Log (reachItems);
	}

	public int GetReachItem(int id){
		if(reachItems.ContainsKey(id))
			return (int)reachItems[id];
		else
			return 0;
	}

	/// <summary>
	/// No kick animation plays during Acc.
	/// </summary>
	public void KickObject() {
		if(Master.gameMode == GameMode.Acc) return;
		modeCtrl.PlayKick();
	}
	/// <summary>
	/// Pool of award sparks handed back through ReleaseAwardSpard; createAwardSpard takes from the
	/// front of the list before instantiating new ones.
	/// </summary>
	private List<GameObject> hideSparkList = new List<GameObject>();
	/// <summary>
	/// Places an award spark ahead of and above the player, further ahead in flight, reusing and
	/// reactivating a pooled spark when one is available.
	/// </summary>
	public void createAwardSpard(){
		Vector3 sparkPos;
		if(Master.gameMode == GameMode.Fly || Master.gameMode == GameMode.FlyCaihong)
		{
			sparkPos = tr.position+tr.forward*10+tr.up*4.8f;
		}
		else{
			sparkPos = tr.position+tr.forward*1+tr.up*5.8f;
		}

		GameObject award = null;

		if(hideSparkList.Count > 0)
		{
			award = hideSparkList[0] ;
			hideSparkList.RemoveAt(0);
		}
		else
		{
			award = (GameObject)Instantiate(awardSpark,sparkPos,Quaternion.identity);
		}
		award.transform.position = sparkPos;
		award.transform.parent = tr;
		award.transform.localRotation = Quaternion.identity;
		award.SetActive(true);
	}

	/// <summary>
	/// Only records the spark; it does not deactivate or reparent it.
	/// </summary>
	public void ReleaseAwardSpard(GameObject spark)
	{
		hideSparkList.Add(spark);
	}

	public void StartMagnet()
	{
		BearGameManager.getInstance().mInf.StartMagnet ();
	}
	
	public void StopMagnet()
	{
		if(magnetObject) Destroy(magnetObject);
	}

	/// <summary>
	/// Depth-first search by name: each child is tested, then its subtree, before the next sibling,
	/// so the first match in that order wins; returns null when nothing matches.
	/// </summary>
	public Transform FindChildRecursively(Transform tr, string name)
	{
		for (int i = 0; i < tr.childCount; i ++)
		{
			if (tr.GetChild(i).name == name)
			{
				return tr.GetChild(i);
			}
			else
			{
				Transform _result = FindChildRecursively (tr.GetChild(i), name);

				if (_result != null)
					return _result;
			}
		}
		
		return null;
	}
	
	public void CreatMushSpark()
	{
		if(mushSpark != null)
		{
			GameObject  mush = (GameObject)Instantiate(mushSpark,tr.position+tr.up*5.8f,Quaternion.identity);
			mush.transform.parent = tr;
		}
	}	

	/// <summary>
	/// Does nothing when already in KingKong; otherwise ends any flight and casts type to BossState
	/// for BossManager.
	/// </summary>
	public void StartBoss(int type)
	{
		if(Master.gameMode != GameMode.KingKong)
		{
			if(Master.gameMode == GameMode.Fly)
			{
				EndFly();
			}
			Master.gameMode = GameMode.KingKong;
			BossManager.self.StartBoss ((BossState)type);
		}
	}
	
	/// <summary>
	/// Spawns the tiger under the player and mounts the role on its head bone; repeated calls
	/// during Baozou do nothing.
	/// </summary>
	public void StartTigerDrive()
	{
		if(Master.gameMode != GameMode.Baozou)
		{
			isHighJump = isJump = isSlide  = false;
			Master.gameMode = GameMode.Baozou;
			FairyControl.self.isDrivingTiger = true;
			tigerDrive = (GameObject)Instantiate(TigerPrefab, Vector3.zero, Quaternion.identity);		
			tigerDrive.transform.parent = tr;	
			tigerDrive.transform.localPosition = Vector3.zero;
			tigerDrive.transform.localRotation = Quaternion.identity;
			
			role.transform.parent = FindChildRecursively(tigerDrive.transform, "Bip001 Head");
			role.transform.localPosition = Vector3.zero;
		}
	}
	
	/// <summary>
	/// Dismounts the role before destroying the tiger, because destroying the tiger first would
	/// take the role with it.
	/// </summary>
	public void EndDriverTiger()
	{
		Master.gameMode = GameMode.Normal;
		FairyControl.self.isDrivingTiger = false;
		role.transform.parent = tr;
		role.transform.localPosition = Vector3.zero;
		role.transform.localRotation = Quaternion.identity;
		if(tigerDrive) Destroy(tigerDrive);
		ModelControl.self.EndDriveTiger();
		
		CameraFollow.self.SetCameraAttri(1, 1);
		
		isSlide = isJump = false;
		isGrounded = true;
	}

	void OnCollisionEnter(Collision collision) {
		Debug.LogWarning (collision.gameObject.tag);
	}

	public GameObject CollisionSmoke;
	public void CreateCollisionSmoke(){
		GameObject smoke = (GameObject)Instantiate(CollisionSmoke);
		smoke.transform.parent = Camera.mainCamera.transform;
		smoke.transform.localPosition = new Vector3(0.0f,0.1447563f,2.708374f);
		smoke.transform.localRotation = Quaternion.identity;
	}

	private int beforeCaiHongPath = 0;
	private Vector3 beforeCaiHongPos,beforeCaiHongRot;

	/// <summary>
	/// For Dead_xiahua triggers: in Titan, the obstacle's parent gets a new Rigidbody pushed with
	/// 30 times the current velocity. Otherwise the hit costs a life when more than one is left,
	/// and with one life left it kills unless the player is sliding.
	/// </summary>
	void OnTriggerEnter(Collider other)
	{
		if(other.gameObject.CompareTag("Dead_xiahua"))
		{
			if(Master.gameMode == GameMode.Titan)
			{
				Rigidbody rig = other.transform.parent.gameObject.AddComponent<Rigidbody>();
				rig.AddForce(controller.velocity * 30);
			}
			else
			{
				if(life > 1)
				{
					DoHurt();
				}
				else if(!isSlide) SetDead(DeadMode.Dead);
			}
		}
	}
	
	private CharacterController controller;

	/// <summary>
	/// Each tally has a plain field and an MD5Code-encoded string; the properties below read the
	/// string and refresh the field from it, so the strings hold the values that count.
	/// </summary>
	private float score = 0;
	public string scoreReg;
	private int coin = 0;
	public string playCoinReg;
	private float distance = 0;
	public string distanceReg;
	public float level;
	public float disCheck;
	private float runTime = 0f;
	private string runTimeReg;
	private int redEnvelopeCount = 0;
	private string redEnvelopeCountReg;

	public GameObject flyerPrefab,flyerPrefab2,flyerPrefab3, magnetPrefab, TigerPrefab;
	/// <summary>
	/// The getter decodes and parses playCoinReg on every call; the setter writes both copies.
	/// </summary>
	public int PlayCoin {
		get {
			coin = int.Parse(MD5Code.Decode (playCoinReg));	
			return coin;
		}
		set {
			coin = value;
			playCoinReg = MD5Code.Encode (value.ToString ());
		}
	}

	public float Score {
		get {
			score = float.Parse (MD5Code.Decode (scoreReg));	
			return score;
		}
		set {
			score = value;
			scoreReg = MD5Code.Encode (value.ToString ());
		}
	}

	public float RunTime {
		get {
			runTime = float.Parse (MD5Code.Decode (runTimeReg));	
			return runTime;
		}
		set {
			runTime = value;
			runTimeReg = MD5Code.Encode(value.ToString ());
		}
	}

	public float Distance {
		get {
			distance = float.Parse (MD5Code.Decode (distanceReg));	
			return distance;
		}
		set {
			distance = value;
			distanceReg = MD5Code.Encode (value.ToString ());
		}
	}

	public int RedEnvelope {
		get {
			redEnvelopeCount = int.Parse (MD5Code.Decode (redEnvelopeCountReg));	
			return redEnvelopeCount;
		}
		set {
			redEnvelopeCount = value;
			redEnvelopeCountReg = MD5Code.Encode (value.ToString ());
		}
	}
	/// <summary>
	/// These Add methods update only the encoded string; the plain field catches up on the next
	/// getter call.
	/// </summary>
	public void AddRedEnvelope(int _value){
		redEnvelopeCountReg = MD5Code.Encode ((int.Parse(MD5Code.Decode (redEnvelopeCountReg)) + _value).ToString());
	}
	public void AddCoin(int _value){
		playCoinReg = MD5Code.Encode ((int.Parse (MD5Code.Decode (playCoinReg)) + _value).ToString ());
	}
	/// <summary>
	/// Parsed as a float so that the score keeps the fraction added in calcMotion.
	/// </summary>
	public void AddScore(int _value){
		scoreReg = MD5Code.Encode ((float.Parse(MD5Code.Decode (scoreReg)) + _value).ToString ());
	}


	/// <summary>
	/// Sorts controller contacts by tag and is skipped entirely in Fly. Most deadly tags follow one
	/// order: invincibility ignores the contact, a helmet is spent and the obstacle removed, more
	/// than one life costs a life, and otherwise death with a mode for each tag. DeadFall first
	/// stops the blink, which clears invincibility, so it kills unless the player is already dead.
	/// </summary>
	void OnControllerColliderHit(ControllerColliderHit hit)
	{
		if (Master.gameMode == GameMode.Fly)
			return;
		Rigidbody body = hit.collider.attachedRigidbody;

		if(hit.gameObject.CompareTag("Dead"))
		{
			if(hit.gameObject.name == "DeadFall")
			{
				StopPlayerBlink();
				SetDead(DeadMode.Fall);
			}
		}
		else if(hit.gameObject.CompareTag("Dead_zhuangtou"))
		{
			if(Master.gameMode == GameMode.Baozou)
			{
				// In Baozou the obstacle is kicked away: the hit object itself when its parent is
				// a MapNode, otherwise the parent.
				if(hit.gameObject.transform.parent.GetComponent<MapNode>() != null)
				{
					hit.gameObject.AddComponent<KickFlyaway>();
				}
				else
				{
					hit.gameObject.transform.parent.gameObject.AddComponent<KickFlyaway>();
				}
			}
			else
			{
				if(self.invincible == true) return;
				
				if(BearGameManager.getInstance().mInf.IsHelmet() || BearGameManager.getInstance().mInf.IsFairyHelmet())
				{
					BearGameManager.getInstance().mInf.DestroyHelmet();
					CreateCollisionSmoke();
					if(hit.gameObject.transform.parent.GetComponent<MapNode>() != null)
					{
						hit.gameObject.SetActiveRecursively(false);
					}
					else
					{
						hit.gameObject.transform.parent.gameObject.SetActiveRecursively(false);
					}
					
				}
				else if(life > 1)
				{
					DoHurt();
				}
				else
				{
					SetDead(DeadMode.Dead);
				}
			}
		}
		else if(hit.gameObject.CompareTag("Dead_bomb"))
		{
			if(self.invincible == true) return;
			
			if(BearGameManager.getInstance().mInf.IsHelmet() || BearGameManager.getInstance().mInf.IsFairyHelmet())
			{
				BearGameManager.getInstance().mInf.DestroyHelmet();
				CreateCollisionSmoke();
				Destroy(hit.gameObject);
			}
			else if(life > 1)
			{
				DoHurt();
				// Replaces the 1 s that DoHurt set with 2 s.
				SetInvincible(2f);
			}
			else
			{
				Instantiate(bombSpark, hit.gameObject.transform.position + hit.gameObject.transform.up *5, Quaternion.identity);
				SetDead(DeadMode.Dead);
				Destroy(hit.gameObject);
			}
		}
		else if(hit.gameObject.CompareTag("Dead_river"))
		{
			SetDead(DeadMode.River);
		}
		else if(hit.gameObject.CompareTag("Dead_jiazi"))
		{
			if(self.invincible == true) return;
			if(BearGameManager.getInstance().mInf.IsHelmet() || BearGameManager.getInstance().mInf.IsFairyHelmet())
			{
				BearGameManager.getInstance().mInf.DestroyHelmet();
				CreateCollisionSmoke();
				hit.gameObject.SetActiveRecursively(false);
			}
			else if(life > 1)
			{
				DoHurt();
			}
			else
			{
				if(hit.gameObject.animation["Active"] != null) hit.gameObject.animation.Play("Active");
				SetDead(DeadMode.Block);
			}
		}
		else if(hit.gameObject.CompareTag("Dead_dishu"))  //地鼠
		{
			if(self.invincible == true) return;
			
			if(BearGameManager.getInstance().mInf.IsHelmet() || BearGameManager.getInstance().mInf.IsFairyHelmet())
			{
				BearGameManager.getInstance().mInf.DestroyHelmet();
				CreateCollisionSmoke();
				hit.gameObject.SetActiveRecursively(false);
			}
			else if(life > 1)
			{
				DoHurt();
			}
			else if(!isJump)
				SetDead(DeadMode.Tooth);
		}
		else if(hit.gameObject.CompareTag("HighJump"))
		{
			hit.gameObject.GetComponent<HighJumpItem>().DoAction();
		}
	}
	
	/// <summary>
	/// Costs one life unless isAlwayGod is set, then grants 1 s of invincibility, so the invincible
	/// checks ignore contacts for the next second.
	/// </summary>
	void DoHurt()
	{
		MusicManager.self.PlayerRoleHurt(!(BearGameManager.getInstance().mInf.GetRoleId () == 8));
		
		// 是否测试你存活
		if (!isAlwayGod)
			life -= 1;
		SetInvincible(1);
		BearGameManager.getInstance().mInf.OnHurt();

	}
	//AI设置
	public bool isMonkeyJumpTempFlag = false;
	
	/// <summary>
	/// Also refreshes moveDir from the dominant axis of moveDirectionWorld, checking z before x; if
	/// no component exceeds speed / 2, the previous direction stays. Example: with speed 6, a world
	/// velocity of (0, 0, -5) gives NegativeZ.
	/// </summary>
	public Vector3 GetTargetPos()
	{
		if(this.moveDirectionWorld.z > this.speed /2) moveDir = MoveDirection.PositiveZ ;
		else if(this.moveDirectionWorld.z < -this.speed /2) moveDir = MoveDirection.NegativeZ ;
		else if(this.moveDirectionWorld.x > this.speed /2) moveDir = MoveDirection.PositiveX ;
		else if(this.moveDirectionWorld.x < -this.speed /2) moveDir = MoveDirection.NegativeX ;
		
		return transform.position;
	}
	
	public enum MoveDirection{PositiveZ, NegativeZ, PositiveX, NegativeX}
	
	public MoveDirection moveDir;
	
	/// <summary>
	/// Called on every frame of a lane change so the fairy can follow.
	/// </summary>
	void onPlayerShift()
	{
		if(FairyControl.self != null)FairyControl.self.onPlayerShift ();
	}
	
	/// <summary>
	/// Extra height over the spline while flying along it; SetSplineController seeds it and
	/// SplineRun keeps it at 20 or more.
	/// </summary>
	private float splineFlyOffY = 0f;
	public bool isChangeDirec = false;
}
