/*
 * Shows the last run's score and distance and shares that score to WeChat. Both OnEnable and
 * OnShare compute the score as floor(base × (1 + level/100) × (1 + fairy bonus) + VIP bonus).
 * Closing only counts a dismissal, and sharing sets a PlayerPrefs flag.
 */
using UnityEngine;

public class WeiXinShareUI : MonoBehaviour {
    public UILabel myScore;
    public UILabel myDistance;
	void Awake () {
	}

	void OnEnable () {
        // Example: base 1000, level 50, fairy bonus 0 and VIP "20%" give floor(1000 × 1.5 × 1 +
        // 200) = 1700.
        myScore.text = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore() * (1 + ExpManager.self.curLevel / 100f) * (1 + FairyManager.self.scoreAdd) + GetVipAddScore()) + "";
        
        myDistance.text = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameDistance()).ToString() + "米";
	}

    void OnClose()
    {
        // Only closing counts toward ShowWeiXinShare. Sharing hides the panel without counting.
        ScoreBoard.self.ShowWeiXinShare += 1;
        UIManager.self.ShowPanel(this.gameObject, false);
    }

    void OnShare()
    {
        PlatformSDKManager.instance.aldeniaSdk.shareWechat(Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore() * (1 + ExpManager.self.curLevel / 100f) * (1 + FairyManager.self.scoreAdd) + GetVipAddScore()));
        Debug.Log("OnShare");
        // Records that a share happened, under todayHaveShareWeixin.
        PlayerPrefs.SetInt("todayHaveShareWeixin", 1);

        UIManager.self.ShowPanel(this.gameObject, false);
    }

	/// <summary>
	/// Adds a percentage of the base score when not in 360 rank PK mode and the VIP buff string
	/// contains "%". It drops the last character before parsing, so "%" must be the final
	/// character. Any other case adds 0.
	/// </summary>
	private int GetVipAddScore()
    {
        int myScore = 0;
        if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel == false)
        {
            if (VipManager.instance.getBuffScoreAdd().Contains("%"))
            {
                myScore = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore() * (float.Parse(VipManager.instance.getBuffScoreAdd().Substring(0, VipManager.instance.getBuffScoreAdd().Length - 1)) / 100f));
            }
        }
        return myScore;
    }
}
