/*
 * Drives the player character's legacy Animation clips and the matching sound effects, with one
 * play method per movement state that other controllers call. A single static instance is
 * published in Awake, so callers reach it without a reference. Short actions such as slides, wall
 * hits, side jumps, kicks and landings run as coroutines that clear canPlayRun for the clip's
 * length. Until the coroutine sets it back, playRun and playSwim do nothing. Coroutines are
 * started and stopped by string name, and StopAllCoroutines in playDie, playSwim, playHighJump and
 * PlayDriveTiger cancels them before they can restore the flag.
 */
using UnityEngine;
using System.Collections;

public class ModelControl : MonoBehaviour {

	public string skateName;
	public string idleName;
	string headName;
    string anryName;
	

	public AudioSource hitWallSound;		//碰撞墙壁的声音
    public AudioSource slideSound;			//滑行的声音
    public AudioSource fallSound;			//下落的声音
	public AudioSource runSound;			//跑步的声音
    public AudioSource jumpSound;			//跳跃的声音
    public AudioSource swimSound;			//游泳的声音
    public AudioSource dieSound;			//死掉的声音
    public AudioSource turnSound;	        //转弯的声音
	string curAction;
	string preAction;
	
	public GameObject book;
	
	//ragdoll
	public GameObject ragdollPrefab;
    GameObject ragdoll;
	
	public Texture2D[] clothes;
	public Transform clothTrans;
	
	public Animation ani;
	
	public GameObject Dust;
	
	/// <summary>
	/// Assigned in Awake, so it refers to whichever instance woke last.
	/// </summary>
	public static ModelControl self;
	
	/// <summary>
	/// When true, playJump rewinds the current jump clip instead of starting a new one; Jump sets
	/// it, and waitJumpOver, Jump and StopJump clear it.
	/// </summary>
	bool isPlayJump;
	string aniName;
	
	 void Awake(){
		self = this;
		ani = animation;
		// Field initializers run before Awake, so this stores "Run".
		curAction = runName;
	}
	/// <summary>
	/// The clip that playRun loops; it switches between normalRun and a random runNames entry as
	/// each cycle ends, and jumps, slides, wall hits and side jumps reset it to "Run".
	/// </summary>
	string runName = "Run";
	string driveName = "DriveTiger";
	public string jumpName = "Jump";
	public string slideName = "Slide";
	string fallName = "Fly";
	string coastName = "Coast";
	string swimName = "Swim";
	string turnLeft = "TurnLeft";
	string turnRight = "TurnRight";
	string jumpWaterName = "JumpWater";
	string jumpFallName = "JumpFly";
	string endFlyName = "EndFly";
	/// <summary>
	/// Divisor for the waits in the wall-hit and side-jump coroutines; at 1.0 they wait exactly one
	/// clip length.
	/// </summary>
	float aniSpeed = 1.0f;
	/// <summary>
	/// Gate for playRun and playSwim; each timed action clears it and sets it back when its wait
	/// ends, and EndDriveTiger also sets it.
	/// </summary>
	public bool canPlayRun = true;
	string normalRun = "Run";
	string runName2 = "Run_turnround";
	
	/// <summary>
	/// Variations picked with equal chance when a normal run cycle ends.
	/// </summary>
	string[] runNames = new string[]{"Run_turnround","Run_makeface","HitAss"};
	string[] jumpNames = new string[]{"Jump","Jump_rotate"};
	void Update(){
		// Checked every frame, so the model stays stopped for as long as the game is paused.
		if(Master.gameState == GameState.Pause){
			ani.Stop ();
		}
	}
	
	public void PauseAnim ()
	{
		ani.Stop();
	}
	public void playNormalRun (){
		ani.Play(normalRun);
	}
	public void playRun (){
		
		if (!canPlayRun)return;
		
		ani.Play(runName);
		// When the current clip has reached its length, it is rewound and the clip for later calls
		// is chosen.
		if(ani[runName].time >= ani[runName].length){
			ani[runName].time = 0;
			// Range(0,100) yields 0 to 99, so values below 20 give a 20% chance of a variation; a
			// variation is always followed by normalRun.
			if(runName == normalRun && Random.Range(0,100)<20){
				runName = runNames[Random.Range(0,runNames.Length)];
			}else{
				runName = normalRun;
			}
		}
		// Starting only when the sound is silent keeps repeated calls from restarting it.
		if(runSound!=null && !runSound.isPlaying){
			runSound.Play();
		}
	}
	public void playSlowWalk(){
		ani.Play("WalkSlow");
	}
	public void playDie(DeadMode deadMode){
		// Cancels pending coroutines so none can restore canPlayRun or call playRun after death.
		StopAllCoroutines();
		switch(deadMode){
			case DeadMode.HitCircle:
				ani.CrossFade("DieHithead");	
				break;
			case DeadMode.FallDown:
				ani.CrossFade("DieFalloff");
				break;
			case DeadMode.StuckPit:
                ani.CrossFade("SinkintuHole");
				break;
			case DeadMode.FallRiver:
                ani.CrossFade("FallInRiver");
				break;
			case DeadMode.Electric:
				ani.CrossFade("DieJiazi");
				break;
		}
	}
	
	public void playDieSound ()
	{
		dieSound.Play();
	}
	
	public void playFall (){
		ani.Play(fallName);
	}
	
	public void playCoast (){
		ani.CrossFade(coastName);
	}
	
	public void playSwim (){
		
		if (!canPlayRun)
			return;
		
		StopAllCoroutines();
		
		ani.Play(swimName);
		if(swimSound!=null && !swimSound.isPlaying){
			swimSound.Play();
		}
	}
	
	public void playTurnLeft (){
		curAction = turnLeft;
		ani.Play(turnLeft);
		// Spawns the Dust prefab 3 units ahead of the player, rotated 270 degrees about X.
		Instantiate(Dust,PlayerCtrl.self.gameObject.transform.position + PlayerCtrl.self.gameObject.transform.forward*3,Quaternion.Euler(270,0,0));
	}
	
	public void playTurnRight (){
		curAction = turnRight;
		ani.Play(turnRight);
		Instantiate(Dust,PlayerCtrl.self.gameObject.transform.position + PlayerCtrl.self.gameObject.transform.forward*3,Quaternion.Euler(270,0,0));
	}
	
	public void playJump (){
		
		if(!isPlayJump){
			// A new clip is chosen only when the previous one has stopped: MonkeyJump.isReady
			// forces "Jump", otherwise each jumpNames entry has equal odds.
			if(!ani.IsPlaying(jumpName)){
				if(MonkeyJump.isReady)
					jumpName = "Jump";
				else{
					jumpName = jumpNames[Random.Range(0,jumpNames.Length)];
				}
			}
			ani.CrossFade(jumpName);
			// JumpInSky plays once the jump clip ends.
			ani.PlayQueued("JumpInSky");
			runName = "Run";
			StartCoroutine("waitJumpOver");
			if(runSound!=null && runSound.isPlaying){
				runSound.Stop();
			}	
		}else{
			// Restarts the current jump clip from its first frame.
			ani[jumpName].time = 0;
		}
	} 
	
	IEnumerator waitJumpOver (){
		// The length is read from the jumpName chosen just before this coroutine started.
		yield return new WaitForSeconds(ani[jumpName].length);
		isPlayJump = false;
		canPlayRun = true;
	}
	
	public void StopJump ()
	{
		// Clears the jump flag without touching canPlayRun.
		StopCoroutine("Jump");
		isPlayJump = false;
	}
	
	IEnumerator Jump (string aniName){
		canPlayRun = false;
		isPlayJump = true;
		yield return new WaitForSeconds(ani[aniName].length);
		isPlayJump = false;
		canPlayRun = true;
	}
	
	void ResetRun ()
	{
		runName = "Run";
	}
	
	public bool isPlayHighJump = false;
	public void playHighJump(){
		if(!isPlayHighJump){
			// Stops every coroutine first, so a pending wall-hit or side-jump coroutine cannot
			// call playRun over the high jump.
			StopAllCoroutines();
			StartCoroutine("HighJump");
		}
	}
	
	public void StopHighJump ()
	{
		StopCoroutine("HighJump");
	}
	
	IEnumerator HighJump (){
		isPlayHighJump = true;
		ani.Play("HighJump");
		yield return new WaitForSeconds(ani["HighJump"].length);
		
		// The take-off clip has had its full length, so the airborne loop takes over.
		ani.Play("JumpInSky");
		yield return 0;
	}
	
	public void PlayJumpInSky (){
		ani.CrossFadeQueued("JumpInSky");
	}
	
	public void playEndHighJump (){
		StartCoroutine("doPlayEndHighJump");
	}
	
	IEnumerator doPlayEndHighJump (){
		
		ani.Play("EndHighJump");
		yield return new WaitForSeconds(ani["EndHighJump"].length);
		
		canPlayRun = true;
	}
	
	public void playSlide (){
		StartCoroutine("doSlider");
		if(runSound!=null && runSound.isPlaying){
			runSound.Stop();	
		}
	}
	
	IEnumerator doSlider (){
		// Running stays blocked for the slide's length, and the run clip is reset so the next
		// cycle starts from the normal run.
		canPlayRun = false;
		ani.Play(slideName);
		ResetRun();
        yield return new WaitForSeconds(ani[slideName].length);
		canPlayRun = true;
	}
	
	public void playSkate (){
		ani.Play(skateName);
	}
	
	IEnumerator PlayIdle (){
		ani.Play(idleName);
		yield return new WaitForSeconds(ani[idleName].length);
	}
	
	public void PlayHead (){
		ani.Play(headName);
	}
    public void PlayAngry()
    {
		ani.Play(anryName);
    }

    bool isEndFling = false;
	public void PlayEndFly (){
		
		// While this is set, playFly ignores calls, so a fly clip cannot replace the landing clip
		// until PlayEndFlyAni finishes.
		isEndFling = true;
		
		canPlayRun = false;
		
		Debug.LogWarning("PlayEndFly");
		
		// The landing clip is picked and started only when the clip named EndFly is not playing.
		if(!ani.IsPlaying("EndFly")){
			Debug.LogWarning ("PlayEndFly");
		
			// Uses the same choice as playFly: monkey king equipment gives EndFly3, flyType 1
			// gives EndFly, and anything else gives EndFly3.
			if (BearGameManager.getInstance ().mInf.IsMonkeyKing ()) {
				flyAniName = "EndFly3";
			} else if (PlayerControl.self.flyType == 1) {
				flyAniName = "EndFly";
			} else {
				flyAniName = "EndFly3";
				Debug.LogWarning ("ani.Play(\"EndFly3\");	");
			}
			ani.Play(flyAniName);
			StartCoroutine("PlayEndFlyAni");
		}
		
	}
	
	/// <summary>
	/// PlayEndFly sets this before PlayEndFlyAni reads its length.
	/// </summary>
	string flyAniName = "";
	IEnumerator PlayEndFlyAni (){
		canPlayRun = false;
		yield return new WaitForSeconds(ani[flyAniName].length);
		canPlayRun = true;
		isEndFling = false;
	}
	
	public void StopPlay (){
		ani.Stop();
	}
	
    #region 动画回调
    public void HitWallSound()
    {
        // Does nothing while the sound is already playing, so overlapping hits do not restart it.
        if (hitWallSound != null && hitWallSound.isPlaying)
        {

        }
        else if (hitWallSound != null)
            hitWallSound.Play();
    }
    public void JumpSound()
    {
        Debug.LogWarning("Play jump sound");
    }
	
	public void FallSound (){
		if(fallSound!=null && !fallSound.isPlaying){
			fallSound.Play();
		}
	}
    #endregion
	
	public void EnableRagdoll ()
	{
		// Hides this object and all its children, then spawns the ragdoll at the same pose;
		// DisableRagdoll reverses both.
		gameObject.SetActiveRecursively(false);
        ragdoll = (GameObject)Instantiate(ragdollPrefab, transform.position, transform.rotation);
	}
	
	public void DisableRagdoll ()
	{
		gameObject.SetActiveRecursively(true);
		// Without a ragdoll, from a second call or no earlier EnableRagdoll, only the reactivation
		// happens.
		if(ragdoll!=null){
			Destroy(ragdoll);
			ragdoll = null;
		}
	}
	
	public void ChangeClothes (int index)
	{
		// Changes the shared material, so every renderer using it is affected; index must lie
		// within clothes.
		clothTrans.renderer.sharedMaterial.SetTexture("_MainTex",clothes[index]);
	}
	
	public void setRevivePose (){
	}
	
	public void playHitLeft ()
	{
		// Stopping first makes a repeated hit restart the sequence instead of running two
		// coroutines.
		StopCoroutine("HitLeftWall");
		StartCoroutine("HitLeftWall");
	}
	
	IEnumerator HitLeftWall (){
		canPlayRun = false;
		// Rewinding makes the cross-fade start from the first frame even when the clip is already
		// playing.
		ani["HitLeftWall"].time = 0;
		ani.CrossFade("HitLeftWall");
		ResetRun();
		// With aniSpeed 1.0 the wait equals the clip length; a value of 2 would halve it.
		yield return new WaitForSeconds(ani["HitLeftWall"].length/aniSpeed);
		canPlayRun = true;
		// Resumes the run clip at once rather than waiting for the next outside playRun call.
		playRun();
	}
	
	public void playHitRight (){
		// The right-wall reaction plays only in GameOverTask mode.
		if(Master.gameMode == GameMode.GameOverTask){			
			Debug.Log("playHitRight");
			StopCoroutine("HitRightWall");
			StartCoroutine("HitRightWall");
		}
	}
	
	IEnumerator HitRightWall (){
		canPlayRun = false;
		ani["HitRightWall"].time = 0;
		ani.Play("HitRightWall");
		ResetRun();
		yield return new WaitForSeconds(ani["HitRightWall"].length/aniSpeed);
		canPlayRun = true;
		playRun();
	}
	
	public void playJumpLeft ()
	{
		// Side-jump animations are skipped in BearAdventure mode.
		if (Master.gameMode == GameMode.BearAdventure) {
			return;
		}
		
		StartCoroutine("JumpLeft");
	}
	
	IEnumerator JumpLeft (){
		canPlayRun = false;
		ResetRun();
		ani["JumpLeft"].time = 0;
		ani.Play("JumpLeft");
		// Run follows the side jump until the coroutine calls playRun.
		ani.PlayQueued("Run");
		yield return new WaitForSeconds(ani["JumpLeft"].length/aniSpeed);
		canPlayRun = true;
		playRun();
	}
	
	public void playJumpRight (){
		if (Master.gameMode == GameMode.BearAdventure) {
			return;
		}
		
		StartCoroutine("JumpRight");
	}
	
	IEnumerator JumpRight (){
		canPlayRun = false;
		ResetRun();
		ani["JumpRight"].time = 0;
		ani.Play("JumpRight");
		ani.PlayQueued("Run");
		yield return new WaitForSeconds(ani["JumpRight"].length/aniSpeed);
		canPlayRun = true;
		playRun();
	}
	
	public void playFly (){
		
		if(isEndFling)
			return;
		
		// Air clip: Fly2 with monkey king equipment, Fly for flyType 1, otherwise Fly3.
		if(BearGameManager.getInstance().mInf.IsMonkeyKing()) // 金丝猴装备
			ani.Play("Fly2");
		else if(PlayerControl.self.flyType == 1){
			ani.Play("Fly");
		}else
			ani.Play("Fly3");
	}
	
	public void PlayGrowUp ()
	{
		// Running stays blocked after GrowUp until something sets canPlayRun back, such as
		// EndDriveTiger.
		canPlayRun = false;
        ani.Play("GrowUp");
	}
	
	public void PlayKick (){
		StartCoroutine("Kick");
		
		// By the time this runs, StartCoroutine has already run Kick up to its first yield; Kick
		// restores the flag after the clip length.
		canPlayRun = false;
	}
	
	IEnumerator Kick (){
		ani.Play("Kick");
		yield return new WaitForSeconds(ani["Kick"].length);
		canPlayRun = true;
	}
	
	public void EndDriveTiger ()
	{
		canPlayRun = true;
		// Re-enables running and starts the run clip immediately.
		playRun();
	}
	
	public void PlayDriveTiger ()
	{
        // Repeated calls during the ride change nothing; the first call stops every coroutine so
        // none can switch back to running.
        if (!ani.IsPlaying(driveName))
        {
            StopAllCoroutines();
            ani.Play(driveName);
        }
	}
}
