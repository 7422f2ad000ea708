/*
 * Shows the current fairy's name, description and count from FairyManager when the panel opens.
 * Update shows the coin price while DeleteTimes is zero and the diamond price after that.
 * OnDeleteFairy requests one of two purchases on the same condition. StartDeleteFairy clears and
 * saves the fairy, shrinks the panel and closes it.
 */
using UnityEngine;

public class FairyInfoUI : MonoBehaviour {
    public static FairyInfoUI self;

    public UILabel fairyName, fairyInfo,fairyNum,deletecharge;

    public GameObject coinPrice;
    public GameObject diamondPrice;
    private GameObject price;

    /// <summary>
    /// Indexed by the integer value of fairyMode; index 0 holds empty text, and entries 1–4 follow
    /// enum values 1–4.
    /// </summary>
    string[] fairyNames = { "", "小衰神", "小福神", "小穷神", "小财神" };
    string[] fairyInfos = { "", "在游戏开始的时候就扣除一滴血。",
                              "在游戏开始的时候给角色不限时间的安全帽效果。", 
                              "在游戏结束的时候将该局获得的金币扣除一半。", 
                              "在游戏结束结算后，将当局获得的金币翻倍"
};

    void Awake()
    {
        self = this;
    }

    void Update()
    {
        if (FairyManager.self.DeleteTimes == 0)
        {
            price = coinPrice;
            // Only activates the chosen widget; the other is not hidden here.
            price.SetActive(true);
        }
        else
        {
            price = diamondPrice;
            price.SetActive(true);
        }
    }

    void OnEnable()
    {
        fairyName.text = fairyNames[System.Convert.ToInt32(FairyManager.self.fairyMode)];
        fairyInfo.text = fairyInfos[System.Convert.ToInt32(FairyManager.self.fairyMode)];
        fairyNum.text = "已拥有" + FairyManager.self.fairyNum.ToString()+"个";
    }

    void OnDeleteFairy()
    {
        if(FairyManager.self.DeleteTimes==0)
        {
            PaymentManagerDemo.instance.onPayEquips(809, false);
        }
        else
        {
            PaymentManagerDemo.instance.onPayEquips(810, false);
        }
    }

    void StartDeleteFairy()
    {
        // Hides the widget Update chose last frame.
        price.SetActive(false);
        FairyManager.self.DeleteTimes++;
        FairyManager.self.fairyMode = FairyMode.None;
        FairyManager.self.fairyNum = 0;
        FairyManager.self.SetFairyPrefs();
        TweenScale scale = UITweener.Begin<TweenScale>(UIManager.self.FairyInfoUI, 0.2f);
        scale.from = Vector3.one;
        scale.to = Vector3.one * 0.01f;
        // Closes after 0.5 s so the 0.2 s shrink can finish first.
        Invoke("ClosePanel", 0.5f);
    }
    
    void ClosePanel()
    {
        UIManager.self.ShowPanel(UIManager.self.FairyInfoUI, false);
    }
}
