/*
 * In game mode, each frame takes the swing value from the sibling GravityController and clamps it
 * to -1..1. It then moves the pointer to that fraction of MaxOff on x and tilts the player role by
 * up to 20 degrees.
 */
using UnityEngine;



public class SingleplankBridge : MonoBehaviour

{

    public UISprite pointer;



    private GravityController gravityCtrl;



    private void Start()

    {

        // Unity runs Start before the first Update, so gravityCtrl is set before Update reads it.
        gravityCtrl = GetComponent<GravityController>();

    }



    private void Init()

    {

        damp = 50;

        curX = 0;

        dir = 0;

    }



    public float damp = 30;



    public float MaxOff = 183f;



    private float curX;



    private float dir;



    private void Update()

    {

        if (Master.gameMode == GameMode.Game)

        {

            float v = gravityCtrl.getSwingValue();

            v = Mathf.Clamp(v, -1, 1);

            Debug.Log(v);

            // For example, v = 0.5 with MaxOff 183 puts the pointer at x = 91.5, and the line
            // below tilts the role by -10 degrees.
            curX = v*MaxOff;

            curX = Mathf.Clamp(curX, -MaxOff, MaxOff);

            pointer.transform.localPosition = new Vector3(curX, pointer.transform.localPosition.y, pointer.transform.localPosition.z);

            PlayerControl.self.role.transform.localRotation = Quaternion.Euler(0,0,-v*20f);

        }

    }
}
