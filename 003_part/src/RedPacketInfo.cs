/*
 * Displays a red-packet reward: it sets the icon sprite at a fixed width of 100, shows the amount
 * as "x" plus the number, and restarts any scale and position tweens so the icon moves to the
 * given position. The particle effect stays off until OpenParticle is called.
 */
using UnityEngine;

public class RedPacketInfo : MonoBehaviour {

    public UISprite icon;
    public UILabel lab;
    public GameObject particle;

	public void UpdateInfo(string spName, string num, Vector3 pos)
    {
        particle.SetActive(false);
        icon.spriteName = spName;
        // With the aspect ratio free, MakePixelPerfect applies the sprite's native size. Locking
        // the aspect ratio to the width afterward lets the width of 100 scale the height in
        // proportion.
        icon.keepAspectRatio = UIWidget.AspectRatioSource.Free;
        icon.MakePixelPerfect();
        icon.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
        icon.width = 100;

        lab.text = "x" + num;
        TweenScale ts = this.GetComponent<TweenScale>();
        if (ts != null)
        {
            ts.ResetToBeginning();
            ts.PlayForward();
        }
        TweenPosition tp = this.GetComponent<TweenPosition>();
        if (tp != null)
        {
            tp.to = pos;
            tp.ResetToBeginning();
            tp.PlayForward();
        }
    }

    public void OpenParticle()
    {
        particle.SetActive(true);
    }
}
