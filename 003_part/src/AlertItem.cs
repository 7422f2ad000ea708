/*
 * Shows one text alert that rises into place and fades in, waits, then rises further and fades out
 * before destroying its own GameObject. showTip stores the text and starts that coroutine.
 */
using UnityEngine;
using System.Collections;

public class AlertItem : MonoBehaviour {
    private UILabel tipLabel;
    private string tipStr = "";
	// Use this for initialization
	void Awake () {
        tipLabel = gameObject.GetComponent<UILabel>();
	}
	
    public void showTip(string tips,float t)
    {
        tipStr = tips;
        StartCoroutine(startAnim(t));
        
    }

    /// <summary>
    /// Both waits use t, so the alert lives for about 2t seconds. The label is reset to transparent
    /// at y = -50 first, so each tween starts from a known state.
    /// </summary>
    IEnumerator startAnim(float t)
    {
        tipLabel.text = tipStr;
        tipLabel.alpha = 0;
        tipLabel.transform.localPosition = new Vector3(0, -50, -500);
        TweenPosition.Begin(gameObject, 0.3f, new Vector3(0, 0, -500));
        TweenAlpha.Begin(gameObject, 0.3f, 1);
        yield return new WaitForSeconds(t);
        TweenPosition.Begin(gameObject, 0.3f, new Vector3(0, 50, -500));
        TweenAlpha.Begin(gameObject, 0.3f, 0);
        yield return new WaitForSeconds(t);
        Destroy(gameObject);
    }


	// Update is called once per frame
	void Update () {
	
	}
}
