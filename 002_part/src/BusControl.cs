/*
 * Starts the bus animation once the player is within distance, and makes the bus collider a
 * trigger while the player is invincible so the player passes through it.
 */
using UnityEngine;

public class BusControl : MonoBehaviour 
{
    public GameObject bus;
    private Transform targetTrans;
    public string animName = "Idle";

    public float distance = 500;
    void OnEnable()
    {
        targetTrans = PlayerControl.self.transform;
        // Rewinds the clip to its first frame and samples it, so the bus shows its starting pose
        // each time it is enabled.
        bus.animation[animName].time = 0;
        bus.animation.Sample();
    }
	// Update is called once per frame
	void Update () 
    {
        float dis = Vector3.Distance(transform.position,targetTrans.position);
        if (dis < distance)
        {
            bus.animation.Play(animName);
        }

        // As a trigger the collider raises trigger events but no longer blocks the player.
        if (collider != null)
        {
            if (PlayerControl.self.invincible)
                collider.isTrigger = true;
            else
                collider.isTrigger = false;
        }
	}
}
