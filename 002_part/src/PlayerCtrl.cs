/*
 * Update runs NormalRun each frame to move a CharacterController. It builds a local moveDirection
 * from forward speed times a slowly rising multiplier, vertical velocity from the jump or gravity,
 * and a sideways part limited by walls. The result is turned into a world-space step. Gestures set
 * by forceDoJump and forceDoSlide are used up by applyJump and applyDown. The timers those steps
 * set then pick the animation in applyAnimation. Side hits from Move set leanWall, which the next
 * frame's applyShift reads, and trigger entries record turn boxes and revive points.
 */
using UnityEngine;
using System.Collections;

/**
 * Bear 角色控制
 * */
public class PlayerCtrl : MonoBehaviour {
	public GameObject normal;//10个角色
	public GameObject[] Roles;
	public static PlayerCtrl self;

	public enum LeanWall{
		none,
		left,
		right
	};

	private Transform tr;
	private CharacterController controller;

	private ModelControl modelControl;
	
	//======金币音效=========
	public AudioClip[] coinTrigger;//金币音效
	public int coinSoundNum;//引用音效数
	private int curCoinSoundIndex = 0;//当前音效下标
	private float preCoinTime;//最近一次获取金币的时间
	public float pitchOffset = 0.1f;
	public float maxPitch = 2f;//最高声音
	public float minPitch = 0f;//最低声音	
	//=======================================



	public bool isSpline = false;
	public float splineTime;
	
	private float naviTime = 0.5f;
	private float naviAcceleration = 0.2f;


	private float m_shiftSpeed = 70;
	private float offsetX;
	private float naviShift = 0.0f;
	private float naviMaxShift = 2f;

	private float m_rotationSpeed = 15f;
	
	public float jumpSpeed = 12f;
	public float jumpGravity = -25f;
	
	private Vector3 prePos;
	
	private float playTime;
	private bool naviCanJump = true;
	
	private Vector3 naviPos;
	private Vector3 naviPrePos;
	private Vector3 naviLookPoint;

	public bool useGravity = true;
	private float flyShift_X = 0;
	private float flyShift_Y = 0;

	/// <summary>
	/// distance is never changed in this class, so getFlyHeightPercent returns 1 and getFlyHeight
	/// returns height as an integer string.
	/// </summary>
	private float height = 86959;
	private float distance = 0;
	private Vector3 m_forwardDirection;

	private Vector3 moveDirection = Vector3.forward;
	public float m_moveSpeed = 20;
	public float m_swimSpeed = 10;
	private Quaternion m_targetRot;
	
	public float MaxMultiSpeed = 1.5f;
	private float m_accelerationSpeed = 1;

	private float naviJumpHeight;
	private bool doingJump;
	private float jumpTime;
	private float downLastTime;
	public float slowdownTime;
	private LeanWall leanWall;
	private Vector3 motion;
	private bool canRun = true;
	private float accelerationLastTime;
	private float normalLookHeight;
	public Transform m_headTransform;
	int curPath;
	// 测试用
	Vector2 touchBegin = Vector2.zero;


	private Gesture m_gestureId; //gesture_id

	private float angleValue = 0.6f;//角度变换阀值
	private float length = 10;
	
	// 测试结束
	private float doingJumpTime;//空中连按跳跃
	private int turnDirection;
	private bool canTurn;
	private TurnType turnType;
	
	private float turnDelayTime;
	
	private Transform turnTrans;
	
	private bool doingTurn;
	
	private Transform reviveTrans;
	
	private bool beforeTurn = false;

	private PlayerState m_playerState;
	
	private Vector3 preLocation;
	
	private int cantMoveCount;
	
	public bool invincible = false;
	
	private float rotatFrams = 1;
	void Start () {
		// The inspector value of coinSoundNum is overwritten by the array length. self is set
		// before Init so the instance is reachable from then on.
		coinSoundNum = coinTrigger.Length;
		self = this;
		Init();
	}

	/// <summary>
	/// Resets jump, slide and turn state to grounded defaults and playTime to its minimum of 1,
	/// then caches the CharacterController. This must run before NormalRun, which uses controller.
	/// </summary>
	public void Init()
	{
		InitRole();
		playTime = 1;
		tr = transform;
		m_gestureId = Gesture.none;
		doingJumpTime = -1;
		jumpTime = 0;
		doingJump = false;
		downLastTime = 0;
		beforeTurn = false;
		useGravity = true;
		turnType = TurnType.none;
		m_playerState = PlayerState.normal;
		
		controller = GetComponent<CharacterController>();
		
		Debug.Log("controller:" + controller);
		
		SetForwardDirection(tr.forward);
		
		ShowPlayer();
	}
	
	public void InitRole()
	{
		// Roles needs at least one entry carrying a ModelControl, because modelControl comes from
		// Roles[0].
		normal = Roles[0];
		normal.SetActive(true);
		modelControl = normal.GetComponent<ModelControl>();
	}


	/// <summary>
	/// Each pickup raises the pitch by pitchOffset, and passing maxPitch wraps it to minPitch. For
	/// example, with defaults from pitch 1, the eleventh quick pickup reaches 2.1 and drops to 0.
	/// Only coinTrigger[0] is played.
	/// </summary>
	public void PlayCoinTrigger () {

		AudioClip c = coinTrigger[0];
		
		audio.pitch += pitchOffset;
		if (audio.pitch > maxPitch) audio.pitch = minPitch;

		audio.PlayOneShot(c);
		preCoinTime = Time.time;
	}

	public void UpdateCoinSound () {
		// A gap of more than 0.4 s since the last coin resets the pitch to 1, so a quick chain
		// climbs and a pause starts it over.
		if ( Time.time - preCoinTime > 0.4f ) {
			curCoinSoundIndex =0;
			audio.pitch = 1;
		}
	}

	void LateUpdate()
	{	

	}



	// Update is called once per frame
	void Update () {
		NormalRun();
	}
	
	void SplineRun()
	{
		if(Input.GetKeyDown(KeyCode.A))//左
		{
			// The guards keep curPath within -1..1. From 0, A gives -1 and a second A is refused;
			// from -1, D gives 0, then 1, then is refused.
			if(curPath >= 0)
				curPath--;
			
		}else if(Input.GetKeyDown(KeyCode.D))//右
		{
			if(curPath <= 0)
				curPath++;
			
		}
						
		splineTime += Time.deltaTime;
		
		Debug.Log("splineTime:" + splineTime);
	}
	
	void NormalRun()
	{
		// Forward speed is m_moveSpeed times the multiplier, for example 20 × 1.5 = 30 at the cap.
		moveDirection.z = m_moveSpeed * getMultiSpeed();
		
		// The multiplier grows by 0.002 per second and is clamped to 1..MaxMultiSpeed, so going
		// from 1 to 1.5 takes 250 seconds.
		playTime += Time.deltaTime * 0.002f;
		
		playTime = Mathf.Clamp(playTime, 1, MaxMultiSpeed);
		
		// Landing clears jump state and vertical velocity before the apply steps, so applyJump can
		// start a new jump on the same frame.
		if (controller.isGrounded)
		{
			doingJump = false;
			doingJumpTime = 0;
			
			normalLookHeight = m_headTransform.position.y;
			
			moveDirection.y = 0;
		}
		
		// Order matters: applyJump can drop a down gesture during a jump before applyDown sees it,
		// and applyAnimation reads the timers both of them set.
		applyTurn();
		applyJump();
		applyDown();
		applyShift();
		applyAnimation();
		
		// moveDirection is local, so TransformDirection rotates it by the player's facing, and
		// deltaTime turns the velocity into this frame's displacement.
		motion = tr.TransformDirection(moveDirection) * Time.deltaTime;
		
		if (canRun)
		{
			calcMotion();
			
			CollisionFlags collisionFlags = controller.Move(motion);

			leanWall = LeanWall.none;
			// The wall side comes from the sign of moveDirection.x, and an x of exactly 0 counts
			// as left.
			if(((collisionFlags& CollisionFlags.Sides)!= 0)) {
				leanWall  = moveDirection.x  > 0 ? LeanWall.right : LeanWall.left;
			}
		}
	}
	
	void applyGravity(){
		if (!controller.isGrounded)
			moveDirection.y += jumpGravity * Time.deltaTime;
	}
	
	void applyShift()
	{
		switch(leanWall)
		{
		case LeanWall.left:
			// Against a left wall, x may go no lower than -0.5 but may still go right. Against a
			// right wall, any positive x becomes 0.5.
			moveDirection.x = Mathf.Clamp(moveDirection.x, -0.5f, m_shiftSpeed);
			break;
		case LeanWall.right:
			moveDirection.x = moveDirection.x > 0 ? 0.5f : moveDirection.x;
			break;
		}
    }
	
	//** 跳动
	void applyJump()
	{
		// An up gesture in the first 0.8 s of a jump is dropped. A later one stays pending until
		// landing, where it opens the 0.1 s jump window.
		if(m_gestureId == Gesture.up)
		{
			if(doingJump)
			{
				if(jumpTime < 0.8f)
				{
					m_gestureId = Gesture.none;
				}
			}
			else//增加判定，不在空中允许连按一定时间内允许连按
			{
				print ("doing jump m_gestureId = Gesture.up");
				doingJumpTime = 0.1f;
				
			}
		}
		if(m_gestureId == Gesture.down && jumpTime < 0.8f && doingJump)
			m_gestureId = Gesture.none;
		// A jump starts only when grounded inside that window. Setting downLastTime to -1 ends any
		// slide.
		if (controller.isGrounded && doingJumpTime > 0)
		{
			moveDirection.y = jumpSpeed;
			m_gestureId = Gesture.none;
			print ("set m_gestureId Gesture.none");
			doingJumpTime = -1;
			jumpTime = 0;
			modelControl.StopJump();
			modelControl.JumpSound();
			doingJump = true;
			downLastTime = -1;
			
		}
		
		if(doingJumpTime > 0)
		{
			doingJumpTime -= Time.deltaTime;
		}
		
		if(doingJump)
		{
			jumpTime += Time.deltaTime;
			// Vertical speed follows jumpSpeed + jumpGravity × t. With 12 and -25 the apex comes
			// at 0.48 s and the speed is -12 by 0.96 s.
			moveDirection.y = jumpSpeed + jumpGravity * jumpTime;
		}
		else if (!controller.isGrounded && useGravity)
			moveDirection.y += jumpGravity * Time.deltaTime;
		else
			moveDirection.y = 0;
	}
	
	public void forceDoJump()
	{
		m_gestureId = Gesture.up; 
	}
	
	public void forceDoSlide()
	{
		m_gestureId = Gesture.down;
	}
	
	//** 下滑
	void applyDown()
	{
		// A down gesture is always used up, but it starts a 0.8 s slide only when no slide is
		// running.
		if(m_gestureId == Gesture.down)
		{
			if(downLastTime <= 0)
			{
				m_gestureId = Gesture.none;
				downLastTime = 0.8f;
				modelControl.playSlide();
			}
			else
			{
				m_gestureId = Gesture.none;
			}
		}
	}
	
	void applyTurn()
	{
	}
	
	IEnumerator ChangeTurnState()
	{
		yield return new WaitForSeconds(0.02f);	
		doingTurn = false;
	}
	
	void applyAnimation(){
		// The priority is slide, then jump, then the pre-turn pose, then running. The slide timer
		// counts down only here, so IsSlide stays true until this method runs it out.
		if (downLastTime > 0) {
			downLastTime -= Time.deltaTime;			
		} else if (doingJump) {
			modelControl.playJump();
		} else if (beforeTurn) {
			if (turnDirection == -1) {
				modelControl.playTurnLeft();
			} else if (turnDirection == 1) {
				modelControl.playTurnRight();
			}
		} else {
			modelControl.playRun();
		}
	}
	
	public bool IsSlide() {
		if(downLastTime > 0) {
			return true;
		} else {
			return false;
		}
	}

	public void SetGestureId(Gesture _gesture)
	{
	}
	
	void ContinueGuideGame()
	{
	}
	
	float GetHeight(Vector3 v)
	{
		RaycastHit hit = new RaycastHit();
		Ray ray = new Ray(v,Vector3.down);
		
		// Measures the distance down to the first hit within 15 units. It returns 0 on a miss,
		// which cannot be told apart from standing on the ground.
		if(Physics.Raycast(ray, out hit, 15))
		{
			return v.y - hit.point.y;
		}
		
		return 0;
	}

	public void SetForwardDirection(Vector3 forward)
	{
		m_forwardDirection = forward;
	}
	
	public float getFlyHeightPercent()
	{
		return (height - distance) / height;
	}
	
	public string getFlyHeight()
	{
		if(height - distance > 0)
			return ((int)(height - distance)) + "";
		else
			return "";
	}

	public void SetSplineEnd()
	{
	}
	
	public void SetSplineStart(Transform tar)
	{
	}

	public float getMultiSpeed()
	{
		return playTime;
	}

	public void SetMustTurn()
	{
		Debug.LogWarning("set must turn");
	}
	
	void calcMotion()
	{
		if(m_playerState != PlayerState.normal)
			return;
		
		// Projects the move since the last call onto forward; this runs before Move, so it
		// measures the previous frame. Three frames in a row under 0.1 units call SetDie and reset
		// the count.
		Vector3 offsetPos = tr.position - preLocation;
		
		preLocation = tr.position;
		
		float offset = Vector3.Dot(tr.forward, offsetPos);
		
		//寻找跑道，判定在跑道上能否移动
		if(offset < 0.1f)
		{
			cantMoveCount++;
			
			if(cantMoveCount >= 3)
			{
				SetDie();
				cantMoveCount = 0;
			}
		}
		else
		{
			cantMoveCount = 0;
		}
	}

	public void SetPlayerAni()
	{
		NGUITools.SetActive(normal, true);
		modelControl = normal.GetComponent<ModelControl>();
	}
	
	public void Revive()
	{
	}
	
	public void SetDie()
	{
	}
	
	
	public void ShowMagnetParticle(bool show)
	{
	}
	
	public void HidePlayer()
	{
		if (normal.active)
			normal.GetComponentInChildren<SkinnedMeshRenderer>().enabled = false;
	}
	
	public void ShowPlayer()
	{
		if (normal.active)
			normal.GetComponentInChildren<SkinnedMeshRenderer>().enabled = true;
	}
	
	void OnTriggerEnter(Collider other)
	{
		// The turn box's name selects the turn type, and turnTrans records any turn_box. For an
		// end trigger, the revive point is its first child if it has one, or else the trigger
		// itself.
		if (other.CompareTag("turn_box")) {
			if(other.name.Equals("turn_both"))
				turnType = TurnType.both;
			else if(other.name.Equals("turn_left"))
				turnType = TurnType.left;
			else if(other.name.Equals("turn_right"))
				turnType = TurnType.right;
			else if(other.name.Equals("before_turn"))
				beforeTurn = true;

			turnTrans = other.transform;
		} else if (other.CompareTag("end")) {
			if(other.transform.GetChildCount() > 0)
			{
			 	reviveTrans = other.transform.GetChild(0);
			}
			else
			{
				reviveTrans = other.transform;
			}
		}
	}
	
	public void createAwardSpard() {
		GameObject light;
		// The spark spawns 1 unit ahead and 1.8 up, and is parented so it follows the player.
		light = (GameObject)Instantiate (awardSpark, transform.position + transform.forward * 1 + transform.up * 1.8f, Quaternion.identity);
		light.transform.parent = transform;
	}
	
	/// <summary>
	/// Rotates PlayerCtrl.self about its local right axis, spread over frams frames, for example 90
	/// over 10 frames is 9 degrees a frame. rotatFrams is shared, so a second call also changes any
	/// rotation already running.
	/// </summary>
	public void RotatePlayer(float angle, float frams) {
		rotatFrams = frams;
		StartCoroutine("RotatePlayerSmooth", angle);
	}
	
	IEnumerator RotatePlayerSmooth (float angle) {
		for (int i = 0; i < rotatFrams; i++) {
			PlayerCtrl.self.transform.Rotate(Vector3.right, angle/rotatFrams);
			yield return null;
		}
	}
	
	public GameObject awardSpark;
}
