/*
 * Shows one row of the achievement list: its name, progress text and reward points, read from
 * AchievementManager by the row's index. Awake finds the child widgets by name, so it has to run
 * before refresh. refresh looks up the achievement's type, and getCurTypeQ turns that type into
 * the player's running total for cumulative achievements. A return of -1 from getCurTypeQ means
 * there is no counter to show.
 */
using UnityEngine;

public class AchievementListItem : MonoBehaviour {
    private UILabel nameLabel;
    private UILabel progressLabel;
    private UILabel rewardLabel;
    private UISprite backgroundSprite;

    private GameObject completeSp;
    private int id=0;
    /// <summary>
    /// Stores the index so getCurTypeQ reads the same entry. Completed rows get the fixed completed
    /// text in yellow. Unfinished rows get either "current/target" or the fixed not-completed text,
    /// plus the background sprite "cjjm_3". Example: totalScore 1500 and quantity 5000 give
    /// "1500/5000".
    /// </summary>
    public void refresh(int _id){

        id=_id;
        nameLabel.text=AchievementManager.self.achievementList[id].name;
        int curQ=getCurTypeQ();

        if (AchievementManager.self.achievementList[id].isComplete) {
            progressLabel.text="已达成";
            progressLabel.color=Color.yellow;
        }
        else{
            // -1 comes from getCurTypeQ when the achievement is not cumulative or its type has no
            // mapped counter, so no fraction can be built.
            if(curQ!=-1)
                progressLabel.text=curQ+"/"+AchievementManager.self.achievementList[id].quantity;
            else
                progressLabel.text="未达成";
    
            backgroundSprite.spriteName="cjjm_3";
        }

        rewardLabel.text=AchievementManager.self.achievementList[id].achievePoint+"";
    }
	// Use this for initialization
	void Awake () {
    
        // The prefab's children must use exactly these names, or the later GetComponent calls
        // fail.
        nameLabel=transform.FindChild("nameLabel").GetComponent<UILabel>();
        progressLabel=transform.FindChild("progressLabel").GetComponent<UILabel>();
        rewardLabel=transform.FindChild("rewardLabel").GetComponent<UILabel>();

        completeSp=transform.FindChild("completeSp").gameObject;

        backgroundSprite=transform.FindChild("backgroundSprite").GetComponent<UISprite>();
	}
	
	/// <summary>
	/// Maps each of the eight listed achievement types to its matching cumulative counter in
	/// achieveData. A case only returns when the entry's isTotal flag is set. Otherwise the case
	/// breaks and falls through to the final -1, as do unlisted types.
	/// </summary>
	int getCurTypeQ(){
    
        switch (AchievementManager.self.achievementList[id].type) {
        case AchievementType.RUN_SCORE:
            if(AchievementManager.self.achievementList[id].isTotal)
                return AchievementManager.self.achieveData.totalScore;
            break;
        case AchievementType.COLLECT_COIN:
            if(AchievementManager.self.achievementList[id].isTotal)
                return AchievementManager.self.achieveData.totalCollectCoin;
            break;
        case AchievementType.RUN_DISTANCE:
            if(AchievementManager.self.achievementList[id].isTotal)
                return AchievementManager.self.achieveData.totalDistance;
            break;
        case AchievementType.START_GAME_COUNT:
            if(AchievementManager.self.achievementList[id].isTotal)
                return AchievementManager.self.achieveData.totalPlayGameCount;
            break;

        case AchievementType.OWN_ROLE_COUNT:
             if(AchievementManager.self.achievementList[id].isTotal)
                return AchievementManager.self.achieveData.totalOwnRoleCount;
            break;
                
        case AchievementType.KICK_ANIMAL_COUNT:
            if(AchievementManager.self.achievementList[id].isTotal)
                return AchievementManager.self.achieveData.totalKickCount;
            break;
            
        case AchievementType.USE_ITEM_COUNT:
            if(AchievementManager.self.achievementList[id].isTotal)
                return AchievementManager.self.achieveData.totalUseItemCount;
            break;

        case AchievementType.DEFEAT_BOSS_COUNT:
            if(AchievementManager.self.achievementList[id].isTotal)
                return AchievementManager.self.achieveData.totalKillBossCount;
            break;
        }

        return -1;
    }
}
