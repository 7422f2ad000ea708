/*
 * Runs a hunter through a small state machine in Update, driven by hunterState and timer. OnEnable
 * places it at local z -50 in IntoScreen, where it advances until local z reaches -25, then either
 * plays OnPlayerDie on game over or waits 3 seconds and switches to BackoutScreen. BackoutScreen
 * moves it until local z falls below -50 and then deactivates it. SetState lets other code switch
 * states with a fresh timer, and DoJump and DoSlide play a clip through ModelControl and return to
 * running after the clip's length.
 */
using UnityEngine;
using System.Collections;

public class HunterControl : MonoBehaviour
{
    public ModelControl modelControl;
    private float timer;
    public HunterState hunterState;
	// Use this for initialization
	void Awake () 
    {
        modelControl = GetComponent<ModelControl>();

	}
    void OnEnable()
    {
        transform.localPosition = new Vector3(0, 0, -50);
        hunterState = HunterState.IntoScreen;
    }
	// Update is called once per frame
	void Update () 
    {
        // In Normal the hunter switches to leaving after 2 seconds.
        if (hunterState == HunterState.Normal)
        {
            timer += Time.deltaTime;

            if (timer > 2f)
                hunterState = HunterState.BackoutScreen;
        }
        switch (hunterState)
        {
            case HunterState.BackoutScreen:
                // Moves along its own +z at 10 units per second; it turns itself off once its
                // local z drops below -50.
                transform.Translate(new Vector3(0, 0, Time.deltaTime * 10f), Space.Self);
            
                if (transform.localPosition.z < -50f)
                {
                    gameObject.SetActive(false);
                }
                break;
            case HunterState.IntoScreen:
                
                // Advances at 30 units per second along its own -z while local z is below -25,
                // holding timer at 0 so the wait only starts on arrival.
                if (transform.localPosition.z < -25f)
                {
                    transform.Translate(new Vector3(0, 0, Time.deltaTime * -30f), Space.Self);
                    timer = 0;
                }
                else 
                {
                    // Once in place, a game over keeps it crossfading to OnPlayerDie and it never
                    // leaves; otherwise it backs out after 3 seconds.
                    if (Master.gameState == GameState.over)
                        animation.CrossFade("OnPlayerDie");
                    else
                    {
                        timer += Time.deltaTime;
                        if (timer > 3f)
                        {
                            hunterState = HunterState.BackoutScreen;
                        }
                    }
                }
                break;
        }
	}

    public void SetState(HunterState state)
    {
        // Resetting timer gives the new state its full wait.
        timer = 0;
        hunterState = state;
    }


    public void DoJump()
    {
        // Starts only when the Jump clip exists; the coroutine is started by name.
        if (null != animation["Jump"])
          StartCoroutine("Jump");
    }

    IEnumerator Jump()
    {
        modelControl.playJump();

        // Waits the clip's length so the run animation resumes exactly when the jump ends.
        yield return new WaitForSeconds(animation["Jump"].length);

        modelControl.playRun();
    }

    public void DoSlide()
    {
        if (null != animation["Slide"])
            StartCoroutine("Slide");
    }
    IEnumerator Slide()
    {
        modelControl.playSlide();
        
        yield return new WaitForSeconds(animation["Slide"].length);

        modelControl.playRun();
    }
}
