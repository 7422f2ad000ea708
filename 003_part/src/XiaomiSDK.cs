/*
 * Binds a Java class in initSDK and passes the current activity to its initMiSDK method. In the
 * Windows editor it returns after the first log and binds nothing.
 */
using UnityEngine;

public class XiaomiSDK : BaseSDK
{
    private AndroidJavaClass xiaomiSDK;
    /// <summary>
    /// 初始化SDK
    /// </summary>
    public override void initSDK()
    {
        Debug.Log("initSDK__Start");
        if (Application.platform == RuntimePlatform.WindowsEditor)
            return;
        
        xiaomiSDK = new AndroidJavaClass("com.quatanex.sdkmi.api.SDKMiAPI");
        using (AndroidJavaClass jcMe = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject joEm = jcMe.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                xiaomiSDK.CallStatic("initMiSDK", joEm);
                Debug.Log("xiaomiSDKInited");
            }
        }
        Debug.Log("initSDK__Start" + xiaomiSDK);
    }
}
