/*
 * On a channel icon click outside the Windows editor, binds a Java class through Unity's Android
 * wrapper and passes the current activity to its static getAward method. Every other override is
 * empty, so initialization, notices and URLs do nothing for this channel.
 */
using UnityEngine;

public class QGameSDK : BaseSDK
{
    public override void onChannelIconClick()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
            return;
        
        // The class handle is created again on every click and kept in the field. The player class
        // and the activity are disposed when their using blocks end.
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

    public override void initSDK()
    {
    }

    public override void showNotice(int type)
    {
    
    }

    public override void closeScrollNotice()
    {
        
    }

    public override void openURL(string url)
    {

    }

    private AndroidJavaClass qGameSDK = null;
    private AndroidJavaClass adSDK = null;
}
