/*
 * Slides the pet row that FairyUI lays out DeltaMove apart. OnEnable puts the saved pet in view;
 * for example, pet 2 sets x to -16000. Next and Last tween one slot left or right.
 */
using UnityEngine;

public class PetModels : MonoBehaviour
{
    public static PetModels self;

    private Transform mTransform;
    private int curSelectPet;
    public Vector3 targetPos;

    void Awake()
    {
        self = this;
        mTransform = transform;
    }

    void OnEnable()
    {
        mTransform.localPosition = new Vector3(0, -0.61f, 0);
        curSelectPet = FairyManager.self.getCurPet();

        if (curSelectPet == -1)
            curSelectPet = 0;

        mTransform.localPosition = new Vector3(-FairyUI.self.DeltaMove * curSelectPet, -0.61f, 0);

        
        targetPos = mTransform.localPosition;

        // When isClose is set, the row starts at pos0 and tweens toward pos1, and the flag is
        // cleared so this happens once.
        if (FairyManager.self.isClose)
        {
            mTransform.localPosition = FairyManager.self.pos0;

            FairyManager.self.isClose = false;

            targetPos = FairyManager.self.pos1;
        }
    }

    public void Next()
    {

        // Steps from targetPos rather than the current position, so a call during a running tween
        // still ends exactly one slot further.
        targetPos = new Vector3(targetPos.x - FairyUI.self.DeltaMove, targetPos.y, targetPos.z);

        TweenPosition ts = TweenPosition.Begin(gameObject, 0.5f, targetPos);

    }
    public void Last()
    {
        targetPos = new Vector3(targetPos.x + FairyUI.self.DeltaMove, targetPos.y, targetPos.z);

        TweenPosition ts = TweenPosition.Begin(gameObject, 0.5f, targetPos);

    }


}
