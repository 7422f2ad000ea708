/*
 * Plays the reward reveal for the item whose string JewelManager.rewardInfoStr holds when the
 * panel is enabled. It fills in the sprite, the name and the "name x count" text, then runs an
 * unlock animation, a scale tween of the item and a 0.7-second wing effect, and finally shows
 * controlledGo. Each stage starts the next from a coroutine or a tween callback. isClosethisPanel
 * stays false until the last stage, so OnClose does nothing before the reveal ends.
 */
using UnityEngine;
using System.Collections;

public class JewelGetRewardUI : MonoBehaviour
{
    public UISprite rewardSpite;
    public UILabel rewardDes;
    public UILabel rewardName;

    public GameObject unknownGO;
    public GameObject blinkGO;
    GameObject blink;

    public GameObject controlledGo;

    public TweenScale itemTScale;
    public GameObject wingEffectGO;

    public UILabel againButtonLabel;

    public GameObject unlockGO;

    public void OnEnable()
    {
        unlockGO.SetActive(true);
        // The coroutine waits out the unlock clip, so the item stays hidden until the box has
        // opened.
        StartCoroutine(StartUnlockAni());
        wingEffectGO.SetActive(false);
        // Reset on every enable so a reopened panel cannot be closed mid-reveal.
        isClosethisPanel = false;
        controlledGo.SetActive(false);
        itemTScale.gameObject.SetActive(false);
        
        string  reward = JewelManager.instance.rewardInfoStr;
        Debug.Log("reward---------------------:"+reward);
        rewardSpite.spriteName = JewelManager.instance.GetRewardItemSpriteName(reward);

        string str = JewelManager.instance.GetItemName(reward) + "x"+JewelManager.instance.GetItemCount(reward);

        rewardName.text = JewelManager.instance.GetItemName(reward);
        rewardDes.text = str;
    }

    IEnumerator StartUnlockAni()
    {
        unlockGO.animation.Play();
        Debug.Log(unlockGO.animation["Take 001"].length);
        // Waits exactly the length of the "Take 001" clip, which must exist on the animation for
        // the lookup to succeed.
        yield return new WaitForSeconds(unlockGO.animation["Take 001"].length);
        unlockGO.SetActive(false);
        AfterOpenBox();
    }

    public bool isClosethisPanel = false;
    public void OnClose()
    {
        if(isClosethisPanel)
        {
            JewelManager.instance.jewelImpl.CloseJewelGetRewardUI();
        }
    }

    public void StartGetFreeBox()
    {
    }

    public void StartOpenBox()
    {
    }

    void GetFreeBox()
    {
        itemTScale.gameObject.SetActive(true);
        itemTScale.ResetToBeginning();
        itemTScale.onFinished.Clear();

        itemTScale.onFinished.Add(new EventDelegate(AfterShowRewardImage));
        itemTScale.PlayForward();
        Debug.Log("--------------get free box---------------");
    }
    void AfterOpenBox()
    {
        itemTScale.gameObject.SetActive(true);
        // Rewinding and clearing onFinished before adding keeps repeat reveals from starting at
        // the tween's end or firing AfterShowRewardImage more than once.
        itemTScale.ResetToBeginning();
        itemTScale.onFinished.Clear();

        itemTScale.onFinished.Add(new EventDelegate(AfterShowRewardImage));
        itemTScale.PlayForward();
    }

    public void AfterShowRewardImage()
    {
        wingEffectGO.SetActive(true);
        StartCoroutine(ShowWingEffect());
    }

    IEnumerator ShowWingEffect()
    {
        // After 0.7 s, the wing effect hides, closing is allowed and controlledGo appears.
        yield return new WaitForSeconds(0.7f);
        isClosethisPanel = true;
        wingEffectGO.SetActive(false);
        controlledGo.SetActive(true);

    }

    void CreateBigBlink()
    {
        // The blink copy is parented to this panel at local z -500.
        blink = (GameObject)Instantiate(blinkGO);
        blink.transform.parent = this.transform;
        blink.transform.localPosition = new Vector3(0, 0, -500);
    }
}
