/*
 * Shows a shoes pickup that keeps facing the player's direction and, while the magnet is on,
 * drifts toward a player within 100 units. A Player-tagged touch calls
 * PlayerControl.SetShoesShowToHide, plays the jewel sound and destroys the object.
 */
using UnityEngine;

public class ShoesItemTrigger : MonoBehaviour
{

    private Transform tr;
    private Transform targetTrans;
    private Vector3 target;

    void Awake()
    {
        tr = transform;
    }

    private bool isEnable = false;

    void OnEnable()
    {
        showItem();
        targetTrans = PlayerControl.self.transform;
        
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
        // Destroyed right after being hidden, so each pickup is collected once and never shown
        // again.
        Destroy(this.gameObject);
    }

    void onGotShoes()
    {
        PlayerControl.self.SetShoesShowToHide();
        MusicManager.self.playGotJewel();
        Debug.Log("onGotShoes");
    }

    private float curTime = 0;
    void Update()
    {
        if (!isEnable)
            return;

        if (BearGameManager.getInstance().mInf.IsMagnet())
        {
            if (Vector3.Distance(tr.position, targetTrans.position) < 100.0f)
                MoveToPlayer();
        }


        curTime += Time.deltaTime;
        // Re-aligns to the player's rotation once per second.
        if (curTime >= 1.0f)
        {
            curTime = 0.0f;
            adjustRotate();
        }
    }
    void MoveToPlayer()
    {
        target = targetTrans.position + targetTrans.forward * 10 + targetTrans.up * 5;
        // Same pull as the jewels: aims 10 units ahead of and 5 above the player, at a lerp rate
        // of 15 times deltaTime times the speed multiplier.
        tr.position = Vector3.Lerp(tr.position, target, Time.deltaTime * 15 * PlayerControl.self.speedMulti());
    }
    void OnTriggerEnter(Collider col)
    {
        // A hidden pickup ignores triggers.
        if (!isEnable)
            return;
        if (col.gameObject.CompareTag("Player"))
        {
            onGotShoes();
            hideItem();
        }
    }
}
