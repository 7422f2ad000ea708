/*
 * Bridges channel actions to two Java classes. initSDK binds adSDK, which then handles showing
 * notices, closing the scrolling notice and opening URLs. A channel icon click binds a second
 * class and passes it the current activity for getAward. showNotice, closeScrollNotice and openURL
 * all call adSDK, so initSDK must run before them. Unlike the icon click, initSDK has no editor
 * check.
 */
using UnityEngine;

public class TencentSDK : BaseSDK
{
    public override void onChannelIconClick()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
            return;

        // The class handle is rebuilt on every click, after the Windows editor case has already
        // returned.
        qGameSDK = new AndroidJavaClass("com.dorteza.xiongdakuaipao.api.TencentApi");
        using (AndroidJavaClass jcMe = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject joEm = jcMe.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                UnityEngine.Debug.Log("QGameSDK__onChannelAct__Start");
                qGameSDK.CallStatic("getAward", joEm);
                UnityEngine.Debug.Log("QGameSDK__onChannelAct__End");
            }
        }
    }

    /// <summary>
    /// 初始化SDK
    /// </summary>
    public override void initSDK()
    {
        adSDK = new AndroidJavaClass("com.quatanex.agsdk.AGSDKAPI");
    }

    public override void showNotice(int type)
    {
        Debug.Log("showNotice: " + type);
        using (AndroidJavaClass jcMe = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject joEm = jcMe.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                UnityEngine.Debug.Log("QGameSDK__onChannelAct__Start");
                // The notice type is passed through unchanged along with the activity, so the Java
                // method decides what each number shows.
                adSDK.CallStatic("showNotice", joEm, type);
                UnityEngine.Debug.Log("QGameSDK__onChannelAct__End");
            }
        }
    }

    public override void closeScrollNotice()
    {
        Debug.Log("closeScrollNotice");
        adSDK.CallStatic("closeScrollNotice");
    }

    public override void openURL(string url)
    {
        Debug.Log("openURL");
        adSDK.CallStatic("openURL",url);
    }

    private AndroidJavaClass qGameSDK = null;
    private AndroidJavaClass adSDK = null;
}
