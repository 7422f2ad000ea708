/*
 * Default channel SDK behaviour that platform subclasses override. Several hooks are empty, while
 * leaderboard, distance and challenge calls go to PlatformSDKManager's shared SDK instance. Score
 * submission first checks ChallengeManger's entry type: challenge runs go to submitChallengeScore
 * and ordinary runs go straight to the leaderboard. Challenge scores then split into single-PK
 * submissions and full-challenge submissions, and a full challenge submits only when the score
 * beats the stored high score.
 */
using UnityEngine;

public class BaseSDK : MonoBehaviour {
	public string scoreAppend  = "";	
	#region 本地插件相关
	public virtual void initSDK() 
	{
	}

	public virtual void loginSDK() {}

	public virtual void sendPayLog(int chargeId) {}

	public virtual void sendCoinCostLog(int itemId) {}
	#endregion

	#region Aldenia插件相关
	public virtual void showRankUI(){
		UIManager.self.ShowPanel(UIManager.self.RankPanelUI,true);
		// Shows the rank panel first, then requests rank data with argument 0; RankPanel's last
		// button requests it with 1.
		PlatformSDKManager.instance.getRealRank(0);
	}

	public virtual void submitScore(int score){
		Debug.Log("submitScore" + (ChallengeManger.self.enterSignType != SignType.NotJoin));
		if(ChallengeManger.self.enterSignType != SignType.NotJoin){
			submitChallengeScore(score);
		}else
			PlatformSDKManager.instance.aldeniaSdk.submitScore(score);
	}
	#endregion
	
	public virtual void onGamePause() {
		Debug.Log("onGamePause");
	}
	
	public virtual void login(){
	}
	
	public virtual bool isLogin(){
		return false;
	}

	public virtual void submitDistance(int distance)
	{
		Debug.Log("submitDistance1");
		PlatformSDKManager.instance.aldeniaSdk.submitDistance(distance);
	}

	public virtual void shareBySDK(int score)
	{
		Debug.Log("ShareWechat___Start");
		// Looks up the Java share class on every call and passes the current Unity activity
		// together with the raw score.
		AndroidJavaClass wxSdk = new AndroidJavaClass("com.aldenia.wxsdk.api.WXApi");
		using(AndroidJavaClass jcUnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer")){
			using(AndroidJavaObject jcUnityActivity = jcUnityPlayer.GetStatic<AndroidJavaObject>("currentActivity")){
				wxSdk.CallStatic("shareWeiXin", jcUnityActivity, score);
			}
		}

		Debug.Log("ShareWechat___End");
	}

	public void onIosShareSuccess(){
	}
	
	public virtual void exitGame() {
		Debug.Log("sdk   -------------------exitGame()");
		PaymentManagerDemo.instance.paymentSdk.sureExit();
	}

	public virtual void submitChallengeScore(int score){
		if(ChallengeManger.self.IsSinglePK()){
			Debug.Log("SinglePKScoreSubmit");
			PlatformSDKManager.instance.aldeniaSdk.submitSinglePKScore(score);
			// Revenge matches also record the opponent's message id after the score has been sent.
			if(ChallengeManger.self.enterSignType == SignType.Single_revenge){
				PlatformSDKManager.instance.aldeniaSdk.SaveUserMsg(ChallengeManger.self.singleEnemyPKInfo.msgId);
			}
		}else{
			Debug.Log("FullChallengeScoreSubmit");
			// Only a new personal best is sent: with highScore 500, a score of 500 or less returns
			// without submitting, while 520 updates highScore and is submitted.
			if(ChallengeManger.highScore >= score){
				return;
			}else{
				ChallengeManger.highScore = score;
			}
			// The new best is also copied into the diamond or coin entry's own fields, and other
			// entry types update only the shared highScore.
			if(ChallengeManger.self.enterSignType == SignType.Full_Diamond){
				ChallengeManger.self.FullDiamondHighScore = score;
				ChallengeManger.self.fullDiamondJoinTypeInfo.highScore = score;
			}else if(ChallengeManger.self.enterSignType == SignType.Full_Coin){
				ChallengeManger.self.FullCoinHighScore = score;
				ChallengeManger.self.fullCoinJoinTypeInfo.highScore = score;
			}
			PlatformSDKManager.instance.aldeniaSdk.submitChallengeScore(score);
		}
	}

	public virtual void onChannelIconClick(){}

	public virtual void notifyUseOutfit(string buttonId, string drawableName, float left, float top, float width, float high, bool show){}

	public virtual void setGameMode(int mode){}

	public virtual void showNotice(int type){}
	
	public virtual void closeScrollNotice(){}
	public virtual void openURL(string url){}
}
