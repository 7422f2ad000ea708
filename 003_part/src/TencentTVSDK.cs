/*
 * Binds a TV Java API class in initSDK and forwards outfit-button notices and game-mode changes to
 * its static methods. Both forwarding methods call mJavaClass, so initSDK must run before them.
 * There is no platform check here.
 */
using UnityEngine;

public class TencentTVSDK : BaseSDK
{
    private AndroidJavaClass mJavaClass = null;

    /// <summary>
    /// 初始化SDK
    /// </summary>
    public override void initSDK()
    {
        mJavaClass = new AndroidJavaClass("com.xiongdakuaipao.tencenttvsdk.api.TvGameAPI");
        Debug.Log("mJavaClass:" + mJavaClass);
        using (AndroidJavaClass jcMe = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject joEm = jcMe.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                Debug.Log("init TencentTVSDK start");
                Debug.Log("init TencentTVSDK successed");
            }
        }
    }

    public override void notifyUseOutfit(string buttonId, string drawableName, float left, float top, float width, float high, bool show)
    {
        Debug.Log("notifyUseOutfit: buttonId = " + buttonId + "drawableName = " + drawableName + "left = " + left + "top = " + top + "width = " + width + "high = " + high + "show = " + show);
        // All seven arguments are passed in order, so the static call resolves to a Java method
        // taking two strings, four floats and a boolean.
        mJavaClass.CallStatic("notifyUseOutfit", buttonId, drawableName, left, top, width, high, show);
    }

    public override void setGameMode(int mode)
    {
        Debug.Log("setGameMode:mode = " + mode);
        mJavaClass.CallStatic("setGameMode", mode);
    }

}
