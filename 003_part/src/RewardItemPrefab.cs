/*
 * Fills one reward cell with a sprite and an "X" count; for example, count 3 shows "X3".
 */
using UnityEngine;

public class RewardItemPrefab : MonoBehaviour {

	public UISprite mReward ;
	public UILabel mRewardCount ; 
	public void Flush(string spriteName , int count, int rewardId){
		mReward.spriteName = spriteName ;
		mRewardCount.text = "X" + count ; 
        // Ids 31–39 are resized to width 90 with their aspect ratio kept. This is the id range
        // RewardManager produces for type-8 entries 1–9 through its +30 offset.
        if (rewardId > 30 && rewardId < 40)
        {
            mReward.MakePixelPerfect();
            mReward.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
            mReward.width = 90;
        }
	}
}
