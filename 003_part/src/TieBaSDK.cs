/*
 * Routes login, rank display, score upload, sharing and exit to static methods of a Java class
 * that initSDK binds only on Android. On any other platform mJavaClass stays null. Every other
 * member calls mJavaClass, so each one depends on initSDK having run on a device. A channel icon
 * click only opens the rank list.
 */
using UnityEngine;

public class TiebaSDK : BaseSDK
{
    /// <summary>
    /// The field is typed AndroidJavaObject but holds an AndroidJavaClass, which derives from it,
    /// so the CallStatic calls still resolve.
    /// </summary>
    public AndroidJavaObject mJavaClass = null;
    public override void initSDK()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            mJavaClass = new AndroidJavaClass("com.aldenia.gamecenter.sdk.api.TieBaSDK");
        }
    }

    public override void onChannelIconClick()
    {
        showRankUI();
    }

    public override void loginSDK()
    {
        Debug.Log("loginTiebaSDK");
        mJavaClass.CallStatic("loginTieBa");
    }

    private bool isLoginTieba
    {
        get
        {
            return mJavaClass.CallStatic<bool>("isLoginTieba");
        }
    }

    public override void showRankUI()
    {
        Debug.Log("showRankUI");
        mJavaClass.CallStatic("showRankList");
    }

    public override void submitScore(int score)
    {
        Debug.Log("uploadTiebaScore_");
        // A score made while entered in a challenge goes to submitChallengeScore and returns
        // early, so it never reaches the Java leaderboard.
        if (ChallengeManger.self.enterSignType != SignType.NotJoin)
        {
            submitChallengeScore(score);
            return;
        }
        Debug.Log("uploadTiebaScore__");
        mJavaClass.CallStatic("uploadScore", score);
        return;
    }
    
    public override void shareBySDK(int score)
    {
        mJavaClass.CallStatic("gameShare", score);
    }

    public override void exitGame()
    {
       mJavaClass.CallStatic("exit");
    }
    
}
