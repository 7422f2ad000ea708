/*
 * Channel SDK that initializes the same Java bridge class as BaiduMMSDK but passes an extra false
 * argument, and forwards game-pause events to Java after the base logging.
 */
using UnityEngine;


public class BaiduSDK : BaseSDK {
	private AndroidJavaClass baiduSDK;
	
	public override void initSDK() {
		Debug.Log("initSDK__Start");
		if(Application.platform == RuntimePlatform.WindowsEditor)
			return;
		baiduSDK = new AndroidJavaClass("com.quatanex.baidusdk.api.BaiDuSDKAPI");
		using(AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
			using(AndroidJavaObject jcUnityActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity")){
				baiduSDK.CallStatic("init", jcUnityActivity, false);
				Debug.Log("BaiduSDKInited");
			}
		}
		
		Debug.Log("initSDK__Start"+ baiduSDK);
	}

	public override void onGamePause() {
		base.onGamePause ();
		// Requires initSDK to have assigned baiduSDK first, which initSDK skips in the Windows
		// editor.
		baiduSDK.CallStatic("gamePause");
	}
}
