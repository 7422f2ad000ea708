/*
 * Initializes a native Android SDK by passing the current Unity activity to a static Java init
 * method, and in the Windows editor it logs and returns early, leaving the bridge class unset.
 */
using UnityEngine;

public class BaiduMMSDK : BaseSDK {
	private AndroidJavaClass baiduSDK;
	
	public override void initSDK() {
		Debug.Log("initSDK__Start");
		if(Application.platform == RuntimePlatform.WindowsEditor)
			return;
		baiduSDK = new AndroidJavaClass("com.quatanex.baidusdk.api.BaiDuSDKAPI");
		using(AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
			using(AndroidJavaObject jcUnityActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity")){
				baiduSDK.CallStatic("init",jcUnityActivity);
				Debug.Log("BaiduSDKInited");
			}
		}
		Debug.Log("initSDK__Start"+ baiduSDK);
	}
}
