/*
 * Moves the item through the shared ItemControl logic and loops Idle on gunmu while the state is
 * START, stopping it otherwise. Its collider is a trigger whenever the player is invincible.
 */
using UnityEngine;

public class GunMuControll : ItemControl {
	public GameObject gunmu;

	public string animName = "Idle";

	void OnEnable(){
		Reset();
	}

    // Update is called once per frame
    void Update()
    {
        if (gunmu == null)
            return;
        if (gameObject.collider == null)
            return;
        UpdateItem();
        gameObject.collider.isTrigger = PlayerControl.self.invincible;
        if (gunmu.animation==null) return;
        if (Master.gameState == GameState.START)
        {
            if (gunmu && gunmu.animation["Idle"])
                gunmu.animation.Play("Idle");
            
        }
        else
        {
            gunmu.animation.Stop();
        }
    }
}
