/*
 * Panel showing collected puzzle cards and cash tickets. On enable it counts owned cards per type
 * from ItemDropMgr and shows per-type totals. Once all 16 slots are owned it shows the get button
 * in place of the go button. It also shows the three ticket counts. The use button either hands
 * the ticket counts to the platform SDK or opens the activity description, depending on the SDK
 * channel id.
 */
using UnityEngine;

public class PuzzleUI : MonoBehaviour
{

    public GameObject puzzles;
    public GameObject tweenBoard;
    public UILabel pages;
	public static PuzzleUI self;

    public UILabel[] puzzleNumLabels;
	public UILabel num5Label;
	public UILabel num15Label;
	public UILabel num30Label;

     public GameObject goBtn;
     public GameObject getBtn;

    void Start()
    {
		// self is set in Start, not Awake, so it is null until this panel's first frame.
		self = this;
    }
    void OnApplicationPause()
    {
        Debug.Log("捕捉到应用被挂起.");
        // When Unity reports a pause, this closes any open SDK dialog and keeps the app running in
        // the background.
        PlatformSDKManager.instance.aldeniaSdk.closeCurrentDialog();
		Application.runInBackground = true;
    }

    private void onUseButton()
    {
        // Channel ids other than the three listed open the SDK ticket view, and those three show
        // the activity description instead.
        if (PlatformSDKManager.instance.aldeniaSdk.chanelId != "1000000" && PlatformSDKManager.instance.aldeniaSdk.chanelId != "2000000" && PlatformSDKManager.instance.aldeniaSdk.chanelId != "3000000")
        {
            PlatformSDKManager.instance.aldeniaSdk.showMyDaiJinJuan(getTicketStr());
        }
        else
            UIManager.self.ShowPanel(UIManager.self.activityDesUI.gameObject, true);
    }

    private void onGoClick()
    {
        UIManager.self.ShowPanel(UIManager.self.activityDesUI.gameObject, true);
    }

	private string getTicketStr()
	{
		string ticStr = "";

		int num5 = ItemDropMgr.GetTicket(5);
		int num15 = ItemDropMgr.GetTicket(15);
		int num30 = ItemDropMgr.GetTicket(30);
		// Builds value_count pairs, so counts of 2, 0 and 1 give "5_2,15_0,30_1".
		ticStr = "5_"+num5+",15_"+num15+",30_"+num30;
		return ticStr;
	}

    private void Fresh()
    {
        UpdatePage();
        updateCashTicket();
    }
	
	private void onGetClick(){
		
	}

    /*显示*/
    void OnEnable()
    {
        UpdatePage();
        updateCashTicket();
    }
	
	private void updateCashTicket(){
		num5Label.text = ItemDropMgr.GetTicket(5).ToString();
		num15Label.text = ItemDropMgr.GetTicket(15).ToString();
		num30Label.text = ItemDropMgr.GetTicket(30).ToString();
	}

    void Update()
    {
    }

    /// <summary>
    /// For 4 types of 4 cards each, this counts the slots holding at least one card, so extra
    /// copies add nothing. puzzleNumLabels needs at least 4 entries. Per-type counts of 4, 4, 4 and
    /// 3 give allCount 15, so only the go button shows; at 16 only the get button shows.
    /// </summary>
    private void UpdatePage()
    {
        int type = 4;
        Transform puzzle = null;
        Transform puzzlePage = null;
        int haveCount = 0;
        int allCount=0;

        for (int i = 0; i < type; i++)
        {
            haveCount = 0;

            for (int j = 0; j < 4; j++)
            {
                if (ItemDropMgr.GetCard(i, j) > 0)
                {
                    haveCount ++;
                    allCount++;
                }
            }
            puzzleNumLabels[i].text = haveCount + "张";
        }
        goBtn.SetActive(allCount < 16);
        getBtn.SetActive(allCount >= 16);
    }

    /// <summary>
    /// Expects children named "1" up to MaxType under puzzle. Each child is shown only while its
    /// piece count is above zero.
    /// </summary>
    private void UpdatePuzzle(Transform puzzle, PuzzleType type)
    {
        PuzzleData date = PuzzleManager.self.GetPuzzleData(type);

        for (int i = 0; i < date.MaxType; i++)
        {
            GameObject go = puzzle.FindChild("" + (i + 1)).gameObject;
            int count = date.GetPuzzleNum(i);

            if (count > 0)
            {
                go.SetActive(true);
            }
            else
            {
                go.SetActive(false);
            }
        }
    }

    private void OnClose()
    {
        UIManager.self.ShowPanel(gameObject, false);
    }
}
