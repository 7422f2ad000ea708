/*
 * Banana pickup that gives 1000 points, a coin sound and an award effect when a Player-tagged
 * collider touches it. It re-aligns to the player's rotation every second and, while the magnet is
 * on, is pulled toward a player within 100 units. Disabling it in any way destroys it.
 */
using UnityEngine;

public class bananaItem : MonoBehaviour 
{
    /// <summary>
    /// 增加的分数
    /// </summary>
    private int bananaValue = 1000;

    private Transform tr;
    private Transform targetTrans;
    private Vector3 target;
    public void Awake()
    {
        tr = transform;
    }
    void Start () 
    {
	
	}
    public void OnEnable()
    {
        targetTrans = PlayerControl.self.transform;    
    }
    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update () 
    {
        curTime += Time.deltaTime;
        // The time must exceed one second (strictly) before the rotation is re-aligned.
        if (curTime > 1.0f)
        {
            curTime = 0.0f;
            AdjustRotate();
        }

        if (BearGameManager.getInstance().mInf.IsMagnet())
        {
            if (Vector3.Distance(tr.position, targetTrans.position) < 100.0f)
                MoveToPlayer();
        }
	}
    void MoveToPlayer()
    {
        target = targetTrans.position + targetTrans.forward * 10 + targetTrans.up * 5;
        // For example, deltaTime 0.02 with multiplier 1 gives a factor of 0.3, which closes 30% of
        // the gap each frame.
        tr.position = Vector3.Lerp(tr.position, target, Time.deltaTime * 15 * PlayerControl.self.speedMulti());
    }
    private Vector3 playerAngle = Vector3.zero;
    private float curTime = 0;
    void AdjustRotate()
    {
        playerAngle = PlayerControl.self.transform.eulerAngles;
        transform.eulerAngles = new Vector3(playerAngle.x, playerAngle.y, playerAngle.z);
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            MusicManager.self.PlayCoin();
            PlayerControl.self.createAwardSpard(); 
            PlayerControl.self.AddScore(bananaValue);
            // SetActive(false) fires OnDisable, which calls Destroy straight away.
            gameObject.SetActive(false);
            Destroy(this.gameObject,1);
        }
    }
    public void OnDisable()
    {
         // Any deactivation, including a parent being turned off, removes the banana for good.
         Destroy(this.gameObject);
    }

}
