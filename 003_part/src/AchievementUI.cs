/*
 * Builds the scrolling achievement list, with one AchievementListItem row per entry in
 * AchievementManager.achievementList. It also keeps a badge showing how many reward milestones are
 * reached but unclaimed. Awake creates the rows, and Start sizes the list's collider to the total
 * height. Each time the panel is enabled, checkTipsNum recounts the badge and refreshes every row.
 * The reward panel calls checkTipsNum again when it closes.
 */
using UnityEngine;

public class AchievementUI : MonoBehaviour {

    public AchievementList itemParent;
    public GameObject numTip;
    public UILabel numTipLabel;
    public float startY=-478;
    public float itemHeight=120;
    private GameObject[] itemList;

    public UnityEngine.Object item;
    void onGoClick()
    {
        UIManager.self.ShowPanel(UIManager.self.achieveRewardUI.gameObject, true);

    }

    void OnClose(){
        UIManager.self.ShowPanel(UIManager.self.achievementUI.gameObject,false);
    }

	// Use this for initialization
	void Awake () {
        GameObject go;

        int len=AchievementManager.self.achievementList.Length;

        itemList=new GameObject[len];

        for (int i=0; i<len; i++) {
            go=Instantiate(item) as GameObject;
            go.transform.parent=itemParent.transform;
            // Rows stack downward in steps of itemHeight. With the defaults, row 0 sits at y = 478
            // and row 1 at y = 358.
            go.transform.localPosition=new Vector3(-22.98069f, -itemHeight*i-startY, 0);
            go.transform.localScale=Vector3.one;
            itemList[i]=go;
            
        }

	}
	
	void Start () {

        itemParent.generalCollider(AchievementManager.self.achievementList.Length * itemHeight);
		
	}
    /// <summary>
    /// Counts milestones with enough points whose reward is unclaimed and hides the badge when the
    /// count is zero. It then refreshes each row with its own index, which relies on itemList
    /// matching achievementList order.
    /// </summary>
    public void checkTipsNum()
    {

        int rewardLen = AchievementManager.self.rewardNeed.Length;
        int numTipCount = 0;
        for (int i = 0; i < rewardLen; i++)
        {
            if (AchievementManager.self.achieveData.achievementPoint >= AchievementManager.self.rewardNeed[i])
            {
                if (!AchievementManager.self.isGotReward(i))
                    numTipCount++;
            }
        }

        if (numTipCount == 0)
            numTip.SetActive(false);
        else
        {

            numTip.SetActive(true);
            numTipLabel.text = numTipCount + "";
        }

        int itemLen = AchievementManager.self.achievementList.Length;

        for (int i = 0; i < itemLen; i++)
        {

            itemList[i].GetComponent<AchievementListItem>().refresh(i);
        }
    }
    void OnEnable(){
    
        checkTipsNum();
    }
}
