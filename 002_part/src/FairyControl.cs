/*
 * Companion pet that floats beside the player. InitFairy asks mInf for a model through the
 * onGotModel callback, which parents it under Player/Fairy and enables this component. When
 * InitFairy returns false, the component is disabled and the repeating idle animations are
 * cancelled. LateUpdate places the fairy at the player's target position plus a local offset,
 * plays queued jump and slide animations and, after an obstacle trigger, eases an extra offset
 * toward the side that OnTriggerEnter picks by raycasting.
 */
using UnityEngine;
using System.Collections;


public class FairyControl : MonoBehaviour
{
    public GameObject[] pets;
	public enum OffSetDirection {none, left, right, up, down};
	
	public static FairyControl self = null;
	private Transform mTransform = null;
	
	public PlayerControl playerControl;
	public State state;
	public Animation anim;
    public Vector3 deltaPos;
    public GameObject fairy = null;

	Vector3 curTargetOffPos = Vector3.zero;
	public float curTargetX = 0;
	float lastX = 0;
    public float delayTime = 1.0f;
	bool isDelay = false;
	
	public Vector3 horizontalDelta = new Vector3(15,0,0);
	public Vector3 verticalDelta = new Vector3(0,2,0);

	public bool collisionDetected = false;
	public bool isFairyJump = false;
	public bool isFairySlide = false;
	public bool isDrivingTiger = false;
	public Vector3 horizontalPos = new Vector3();
	public OffSetDirection dir = OffSetDirection.none;

	void Awake()
	{
		self = this;
		playerControl = PlayerControl.self;
		mTransform = this.transform;
		state = State.right;
		// x 6, y a whole number from 17 to 19 because the integer maximum is excluded, z 10
		// behind.
		deltaPos = new Vector3(6,Random.Range(17,20),-10);
    }

	void OnEnable()
	{
		// First call after 0.5 s, then every 5 s; InitFairy cancels it when it disables the
		// component.
		InvokeRepeating("SetState", 0.5f,5f);
	}

	void SetState() {

		// One chance in three, since the result is 0, 1 or 2.
		if(Random.Range(0,3) == 1)
		{
			if(Random.Range(0,3) == 5)
			{
				if(state == State.left)
				{
					state = State.right;
					deltaPos = new Vector3(5,Random.Range(15f,20f),-10);
				}
				else if(state == State.right)
				{
					state = State.left;
					deltaPos = new Vector3(-5,Random.Range(15f,20f),-10);
				}
			}
			else
			{
				// Yields 1 or 2, choosing Show1 or Show2 evenly; Float is queued to resume after
				// it.
				int temp = Random.Range(1,3);
				if(temp == 1)
				{
					anim.CrossFade("Show1");
				}
				else
				{
					anim.CrossFade("Show2");
				}
				anim.CrossFadeQueued("Float");
			}
		}
	}

	/// <summary>
	/// Shifts that arrive during the delayTime window after an accepted shift are ignored.
	/// </summary>
	public void onPlayerShift() {
		if (isDelay) return;
		StopAllCoroutines ();
		StartCoroutine("doOnPlayerShift");
	}

	IEnumerator doOnPlayerShift() {
		isDelay = true;
		yield return new WaitForSeconds(delayTime);
		isDelay = false;
	}

	public void onGotModel(string modelId, GameObject model) {

        fairy = model;
        ChangeLayer(fairy.transform, "Default");

		// Needs a scene object named Player with a child named Fairy.
		model.transform.parent = GameObject.Find ("Player/Fairy").transform;
		model.transform.localPosition = Vector3.zero;
		model.transform.localRotation = Quaternion.Euler (0, 0, 0);
		model.transform.localScale = Vector3.one * 1.5f;

        // For the pet7 clone with IsChangeBody true, every inactive direct child is switched on.
        if (model.name == "pet7(Clone)" && BearGameManager.getInstance().mInf.IsChangeBody())
        { 
            for(int i=0;i<model.transform.childCount;i++)
            {
                if (!model.transform.GetChild(i).gameObject.activeSelf)
                    model.transform.GetChild(i).gameObject.SetActive(true);
            }
        }
		FairyControl.self.enabled = true;
        // LateUpdate and SetState play their animations on this reference.
        FairyControl.self.anim = fairy.animation;
	}
	
	public void InitFairy() {

        if (fairy != null)
        {
            // The old model is destroyed and the component disabled before a new model is
            // requested.
            Destroy(fairy);
			self.enabled = false;
			CancelInvoke ();
        }

		bool hasFairy = false;
		if (BearGameManager.getInstance ().mInf.InitFairy (onGotModel)) {
			hasFairy = true;
		}
		
		
		if (!hasFairy) {
			self.enabled = false;
			CancelInvoke();
		}
	}

    /// <summary>
    /// Recursive; every descendant gets the layer, but trans itself keeps its own.
    /// </summary>
    public void ChangeLayer(Transform trans, string layerName)
    {
        foreach (Transform child in trans)
        {
            child.gameObject.layer = LayerMask.NameToLayer(layerName);
            ChangeLayer(child, layerName);
        }
    }

	void LateUpdate()
	{
		if (playerControl.role == null)
			return;
		
		if (isFairyJump) {
			if (Random.Range(0,2) ==0){
				anim.CrossFade("Roll");
			}
			anim.CrossFadeQueued("Float");
			isFairyJump =false;
		}
		if (isFairySlide) {
			anim.CrossFade("Dive");
			anim.CrossFadeQueued("Float");
			isFairySlide = false;
		}
		
		Vector3 targetPos = playerControl.GetTargetPos();
		// The offset is turned into world space with the fairy's rotation from before this frame's
		// copy of the player's angles below.
		mTransform.position = targetPos + mTransform.TransformDirection(deltaPos);
		if (isDrivingTiger)
		{
			mTransform.position = new Vector3(mTransform.position.x,
			                                  mTransform.position.y + 17,
			                                  mTransform.position.z);
		}
		mTransform.eulerAngles = playerControl.transform.eulerAngles;
		
		if(collisionDetected)
		{
			if (dir == OffSetDirection.left)
			{
				// Each frame closes 4.5% of the gap, so the first step from 0 toward -15 is
				// -0.675; within 3 units dir becomes none and the offset eases back to zero.
				horizontalPos += (-horizontalDelta - horizontalPos)*0.045f;
				if (Vector3.Distance(-horizontalDelta, horizontalPos) < 3)
				{
					dir = OffSetDirection.none;
				}
			}
			else if (dir == OffSetDirection.right)
			{
				horizontalPos += (horizontalDelta - horizontalPos)*0.045f;
				if (Vector3.Distance(horizontalDelta, horizontalPos) < 3)
				{
					dir = OffSetDirection.none;
				}
			}
			else if (dir == OffSetDirection.up)
			{
				horizontalPos += (verticalDelta - horizontalPos)*0.045f;
				if (Vector3.Distance(verticalDelta, horizontalPos) < 3)
				{
					dir = OffSetDirection.none;
				}
			}
			else if (dir == OffSetDirection.down)
			{
				horizontalPos += (-verticalDelta - horizontalPos)*0.045f;
				if (Vector3.Distance(-verticalDelta, horizontalPos) < 3)
				{
					dir = OffSetDirection.none;
				}
			}
			else if (dir == OffSetDirection.none)
			{
				horizontalPos += (Vector3.zero - horizontalPos)*0.045f;
			}
			
			mTransform.position += mTransform.TransformDirection(horizontalPos);
		}
	}
	
	void OnTriggerEnter(Collider other) {

        if (Master.gameState == GameState.Result)
            return;
		if(other.tag == "Dead_zhuangtou")
		{
			collisionDetected = true;
			// Casts 80 units forward from a point 8 left and 2 below; if clear, dodge left,
			// otherwise test the right; if both are blocked, the listed parent names mean go down,
			// anything else up.
			if (!Physics.Raycast(mTransform.position - mTransform.up * 2 - mTransform.right * 8, mTransform.forward ,80))
			{
				dir = OffSetDirection.left;
			}
			else if (!Physics.Raycast(mTransform.position - mTransform.up * 2 + mTransform.right * 8, mTransform.forward ,80))
			{
				dir = OffSetDirection.right;
			}
			else if(other.transform.parent.name == "shanlu_down"
			|| other.transform.parent.name == "down_s" 
			|| other.transform.parent.name == "bus"
			|| other.transform.parent.name == "xiahua_shuang")
			{
				dir = OffSetDirection.down;
			}
			else
			{
				dir = OffSetDirection.up;
			}

		}
	}
}
