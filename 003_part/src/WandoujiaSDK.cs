/*
 * Delays the Java bridge setup: initSDK schedules init to run after three seconds through Unity's
 * Invoke. If showRankUI or submitScore is called before then, it runs init immediately. init sets
 * isInit first and binds the class only on Android, passing it the current activity.
 */
using LitJson;
using TreeTools;
using UnityEngine;
using UnityEngineExtension;

/// <summary>
/// 豌豆荚SDK
/// </summary>
public class WandoujiaSDK : BaseSDK
{
    private AndroidJavaClass mJavaClass = null;

    private bool isInit = false;

    public override void initSDK()
    {
        base.Invoke("init",3f);  
    }

    private void init() {
        isInit = true;
        mJavaClass = null;
        if (Application.platform == RuntimePlatform.Android)
        {
            mJavaClass = new AndroidJavaClass("com.wdj.sdk.API");
            Debug.Log("mJavaClass:" + mJavaClass);
            using (AndroidJavaClass jcMe = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject joEm = jcMe.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    Debug.Log("init WandoujiaSDK start");
                    mJavaClass.CallStatic("init", joEm);
                    Debug.Log("init WandoujiaSDK successed");
                }
            }
        }
    }

    public override void showRankUI()
    {
        // If init runs here, the call scheduled by initSDK still fires later, so init runs a
        // second time and rebinds the class.
        if(!isInit)init();
        Debug.Log("showRankUI");
        if (Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("ShowRankBySDK.");
            mJavaClass.CallStatic("ShowRank");

        }
    }

    public override void submitScore(int score)
    {
        if(!isInit)init();
        if (Application.platform == RuntimePlatform.Android)
        {
            // Multiplying by 1f sends the score as a float, so 250 becomes 250.0 and the Java
            // Submit taking a float is the one called.
            mJavaClass.CallStatic("Submit", score * 1f);
        }
    }
}
