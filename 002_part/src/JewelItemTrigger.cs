/*
 * Shows a collectible jewel that faces the player's direction, takes its type from JewelManager
 * and gives it to the player on contact. OnEnable shows it, rolls against dropProb to decide
 * whether it stays visible, and picks a type. Once a second, Update re-aligns it and checks that
 * the type is still available, swapping type and texture when it is not. While the magnet is on it
 * is pulled toward a nearby player, and a Player-tagged touch adds one jewel, plays a sound and
 * hides it.
 */
using UnityEngine;

public class JewelItemTrigger : MonoBehaviour
{
    public int dropProb = 100;	//如果为100，必定掉落此道具


    public GameObject jewelModel;

    private Transform tr;
    private Transform targetTrans;
    private Vector3 target;

    private JewelType jewelType = JewelType.None;

    void Awake()
    {
        tr = transform;
    }

    void loadJewekImg()
    {
        if (JewelManager.instance != null)
        {
            // One material per item, created on first use and reused when the type changes later.
            if (mat == null)
                mat = new Material(Shader.Find("Unlit/Transparent"));

            mat.mainTexture = JewelManager.instance.GetJewelPic(jewelType);
            jewelModel.GetComponent<Renderer>().material = mat;
        }
    }


    private bool isEnable = false;

    void OnEnable()
    {
        showItem();
        targetTrans = PlayerControl.self.transform;
        
        // Range(0, 100) gives 0 to 99, so dropProb 100 keeps the item every time, while dropProb
        // 30 hides it whenever the roll is 30 or more, about 70% of the time.
        int prob = UnityEngine.Random.Range(0, 100);
        if (prob >= dropProb)
        {
            hideItem();
        }
        
        checkJewelType(true);
    }

    void checkJewelType(bool isInit = false)
    {
        // The previous type is kept so the texture is only reloaded when the type really changes.
        JewelType pre = jewelType;
        if (JewelManager.instance != null)
        {
            if (isInit)
            {
                jewelType = JewelManager.instance.GetRandomItem();
            }
            else
            {
                if (!JewelManager.instance.IsAvailableType(jewelType))
                {
                    jewelType = JewelManager.instance.GetRandomItem();
                }
            }
            
            // A None type from the manager hides the jewel.
            if (jewelType == JewelType.None)
            {
                hideItem();
            }
        }
        else
        {
            hideItem();
        }
        if(jewelType != JewelType.None)
        {
            if (pre != jewelType)
            {
                loadJewekImg();
            }
        }
    }
    
    void showItem()
    {
        gameObject.collider.enabled = true;
        gameObject.SetActive(true);
        isEnable = true;
        adjustRotate();
    }

    private Vector3 playerAngle = Vector3.zero;

    void adjustRotate()
    {
        playerAngle = PlayerControl.self.transform.eulerAngles;
        transform.eulerAngles = new Vector3(playerAngle.x, playerAngle.y, playerAngle.z);
    }

    void hideItem()
    {
        gameObject.collider.enabled = false;
        gameObject.SetActive(false);
        isEnable = false;
    }

    void onGotJewel()
    {
        JewelManager.instance.AddJewelInGame(jewelType, 1);

        MusicManager.self.playGotJewel();
        Debug.Log("onGotJewel :" + jewelType);
    }

    private Material mat = null;

    private float curTime = 0;
    void Update()
    {
        if (!isEnable)
            return;

        // The magnet pulls the jewel only when it is within 100 units of the player.
        if (BearGameManager.getInstance().mInf.IsMagnet())
        {
            if (Vector3.Distance(tr.position, targetTrans.position) < 100.0f)
                MoveToPlayer();
        }


        // Alignment and the type check are throttled to once per second of accumulated frame time.
        curTime += Time.deltaTime;
        if (curTime >= 1.0f)
        {
            curTime = 0.0f;
            adjustRotate();
            checkJewelType();
        }
    }
    void MoveToPlayer()
    {
        // Target point is 10 units ahead of and 5 above the player; the lerp factor grows with the
        // player's speed multiplier, so the gap closes faster at higher speed.
        target = targetTrans.position + targetTrans.forward * 10 + targetTrans.up * 5;
        tr.position = Vector3.Lerp(tr.position, target, Time.deltaTime * 15 * PlayerControl.self.speedMulti());
    }
    void OnTriggerEnter(Collider col)
    {
        // A hidden jewel ignores triggers, so one jewel is counted once.
        if (!isEnable)
            return;
        if (col.gameObject.CompareTag("Player"))
        {
            onGotJewel();
            hideItem();
        }
    }
}
