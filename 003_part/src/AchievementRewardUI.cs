/*
 * Runs the achievement reward panel: a progress bar clipped to the current achievement points and
 * one claimable item per milestone in AchievementManager.rewardNeed. Awake caches the milestone
 * and reward-string arrays and finds the item_N children. OnEnable recalculates the bar and each
 * item's shine/claimed sprites. Clicking an item checks its points and claimed flag, records the
 * claim in AchievementManager, grants the rewards and updates that item's sprites. OnClose
 * refreshes the achievement list's badge so it reflects any claims made here.
 */
using UnityEngine;

public class AchievementRewardUI : MonoBehaviour {
    public Transform rewardParent;
    public UISprite progressSp;
    public UILabel achievePointLabel;
    /// <summary>
    /// Bar fill fraction at each milestone, indexed the same as rewardNeed, so rewardNeed can have
    /// at most six entries. The fraction is multiplied by 1250 to get the clip height.
    /// </summary>
    private float[] fillAmounts=new float[6]{0.064f,0.24f,0.416f,0.592f,0.76f,1.0f};

    private Transform[] rewardItems;

    private int[] rewardNeed;

    private string[] rewardStr;

    public UIPanel maskPanel;

    void OnClose(){
        // When the list panel is still open, its badge count and rows are recomputed after
        // possible claims.
        UIManager.self.ShowPanel(UIManager.self.achieveRewardUI.gameObject,false);
        if(UIManager.self.achievementUI.gameObject.activeSelf)
            UIManager.self.achievementUI.checkTipsNum();
    }
    void onGetReward(GameObject obj)
    {
        // The character at position 5 of the object name is the item number, so "item_3" gives
        // index 2. Only single-digit item numbers parse this way.
        int index=int.Parse(obj.name.Substring(5,1))-1;

        if (AchievementManager.self.achieveData.achievementPoint<rewardNeed[index])
            return;

        if (AchievementManager.self.isGotReward(index))
            return;

        // The claim is recorded before rewards are granted, and the isGotReward check above stops
        // a second claim of the same milestone.
        AchievementManager.self.getReward(index);

        giveReward(index);

        SendLogManager.instance.SendPageLog(2, "奖品兑换", "领取图标按钮", "成就大礼包领取的次数");

        rewardItems[index].FindChild("shineSp").gameObject.SetActive(false);
        rewardItems[index].FindChild("gotRewardSp").gameObject.SetActive(true);
    }
    /// <summary>
    /// rewardStr entries are comma-separated rewards, each split on '_' into parts for WordConfig.
    /// After that, the whole string goes to the picture alert, which parses the same format, for 3
    /// seconds.
    /// </summary>
    void giveReward(int index)
    {
        string rewardStrTemp=rewardStr[index];
        
        string[] rewardArr=rewardStrTemp.Split(',');
        
        string showTipStr="";

        for (int i=0; i<rewardArr.Length;i++) {
            Debug.Log(rewardArr[i]??"");
            string addRewardStr=rewardArr[i];
            string[] str=addRewardStr.Split('_');
            showTipStr+=WordConfig.giveAwardAndGetTips(str);
        }


        if (UIManager.self != null)
            UIManager.self.ShowAlertTipWithPic (rewardStr [index], 3);
    }
    /// <summary>
    /// The item lookup relies on the children of rewardParent being named item_1 to item_N. A
    /// missing name leaves a null slot.
    /// </summary>
    void Awake(){
        rewardStr=AchievementManager.self.rewardStr;
        rewardNeed=AchievementManager.self.rewardNeed;
    
        int itemLen=rewardParent.childCount;
    
        rewardItems=new Transform[rewardParent.childCount];
    
        for (int i=0; i<itemLen; i++) {
            rewardItems[i]=rewardParent.FindChild("item_"+(i+1));

        }
    }

    void OnEnable(){
    
        achievePointLabel.text=AchievementManager.self.achieveData.achievementPoint+"";

        checkRewardPoint();
        checkRewardItem();
    }

    /// <summary>
    /// Sets the mask's clip height so the bar fills in proportion to the points. Past the last
    /// milestone the bar is full.
    /// </summary>
    void checkRewardPoint(){
        rewardNeed = AchievementManager.self.rewardNeed;

        int index=-1;
        for (int i=0; i<rewardNeed.Length; i++) {
            // Finds the first milestone not yet passed; when every milestone is passed, index
            // stays -1.
            if(rewardNeed[i]>=AchievementManager.self.achieveData.achievementPoint)
            {
                index=i;
                break;
            }
        }

        if (index < 0)
        {
            maskPanel.clipRange = new Vector4(0, 0, 120, 1250 * fillAmounts[fillAmounts.Length - 1]);
            return;
        }

        int n=rewardNeed[index];
        float m=fillAmounts[index];

        if (index == 0)
        {
            // Before the first milestone the fill scales linearly from zero. Example: 50 points
            // with n = 100 gives 0.5 * 0.064 + 0.001 = 0.033, so the height is 41.25.
            maskPanel.clipRange = new Vector4(0, 0, 120, 1250 * (AchievementManager.self.achieveData.achievementPoint / Mathf.Floor((float)n) * fillAmounts[index] + 0.001f));
        }
        else
        {

            int prevNum=rewardNeed[index-1];
            float prevPer=fillAmounts[index-1];

            Debug.Log(AchievementManager.self.achieveData.achievementPoint + "," + prevNum + "," + n + "," + prevPer + "," + m + ",,,," + (prevPer + (AchievementManager.self.achieveData.achievementPoint - prevNum) * (m - prevPer) / (n - prevNum)));
            // Interpolates linearly between the previous and next milestone fractions. Example:
            // 200 points, prevNum 100 at 0.064 and n 300 at 0.24 give 0.064 + 100 * 0.176 / 200 =
            // 0.152, so the height is 190.
            maskPanel.clipRange = new Vector4(0, 0, 120, 1250 * (prevPer + (AchievementManager.self.achieveData.achievementPoint - prevNum) * (m - prevPer) / (n - prevNum)));


        }


    }

    /// <summary>
    /// An item shines only when its milestone is reached and not yet claimed. The claimed sprite
    /// mirrors isGotReward. rewardNeed needs at least as many entries as there are items.
    /// </summary>
    void checkRewardItem(){
        int itemLen=rewardItems.Length;

        for (int i=0; i<itemLen; i++) {
            rewardItems[i].FindChild("shineSp").gameObject.SetActive(false);
            rewardItems[i].FindChild("gotRewardSp").gameObject.SetActive(AchievementManager.self.isGotReward(i));

            if(AchievementManager.self.achieveData.achievementPoint>=rewardNeed[i])
            {
                if(!AchievementManager.self.isGotReward(i))
                    rewardItems[i].FindChild("shineSp").gameObject.SetActive(true);
            }
        }
    }

    string getRoleName(string index)
    {
        return WordConfig.ROLE_NAMES[int.Parse(index)];
    }
}
