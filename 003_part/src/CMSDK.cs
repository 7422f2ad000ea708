/*
 * Channel SDK that replaces leaderboard score submission and leaderboard display with static calls
 * into a Java payment class, passing the current Unity activity each time; initSDK must run first
 * to load that class.
 */
using UnityEngine;

public class CMSDK : BaseSDK {
	private AndroidJavaClass mJavaClass = null;

	public override void initSDK()
	{
		mJavaClass = new AndroidJavaClass("com.aldenia.PaymentSdkV2.PaymentJoy");
	}

	public override void submitScore(int score){
		Debug.Log("submitScore");
		using(AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
			using(AndroidJavaObject jcUnityActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity")){
				// The Java method takes a long, so the int score is widened before the call.
				mJavaClass.CallStatic("commitScorecm",jcUnityActivity,(long)score);
			}
		}
	}

	public override void showRankUI(){
		Debug.Log("showLeaderboard");
		using(AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
			using(AndroidJavaObject jcUnityActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity")){
				mJavaClass.CallStatic("showLeaderboard",jcUnityActivity);
			}
		}
	}
}
