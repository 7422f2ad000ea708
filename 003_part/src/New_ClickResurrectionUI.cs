/*
 * Runs a timed tap challenge for reviving the player: within limitTime seconds the player must tap
 * limitClickTimes times. OnEnable resets counters and loads the click limit and gift-offer tap
 * from the platform SDK; each tap goes through fillBtn, while Update advances the timer, redraws
 * countdown, bars and warning pulse, and decides success or failure every frame. Both outcomes
 * deactivate the object, so the next OnEnable starts a fresh attempt.
 */
using UnityEngine;
using System.Collections;

public class New_ClickResurrectionUI : MonoBehaviour {
    public static New_ClickResurrectionUI self;
    public float limitClickTimes=30;//限制点击次数
    public float limitTime=5;//限制时间
    bool isOutOfTime = false;//是否时间到
    private bool isPopedCharge = false;
    private int passedTime = 0;

    public bool is_ShowDeadGiftBox = false;
    public int m_ShowDeadGiftBoxTimes=0;
    public int m_ShowDeadGiftBoxProbability=0;
    /// <summary>
    /// Zero-based tap index at which the gift purchase starts; its labels appear one tap earlier.
    /// </summary>
    public int m_ShowDeadGiftBoxClickCount=0;

    public UILabel timerlabel;
    public UILabel RoleTypeLabel;
    public UISprite fillcontent;
    public UILabel fillamountPercent;
    public UISprite warningMask;
    public TweenScale heart_TW_Scale;
    public UISprite fillContent_Front;
    public GameObject fingerguide;
    public UILabel m_DribbletGiftLab;
    public UILabel m_DribbletGiftBuyLab;

    void Awake()
    {
        self = this;
    }

    private bool isNeedGuide
    {
        // Stored as 1 or 0 under the PlayerPrefs key; a missing key reads as false.
        get { return PlayerPrefs.GetInt("isNewResurrectionFirst",0) == 1; }
        set { 
          if(value)
          {
              PlayerPrefs.SetInt("isNewResurrectionFirst",1);
          }else
          {
              PlayerPrefs.SetInt("isNewResurrectionFirst",0);
          }
        }
    }

    IEnumerator  FirstGuide()
    {
        yield return new WaitForSeconds(1);
        isStartTiming = true;
    }

    void OnEnable()
    {
        m_DribbletGiftLab.gameObject.SetActive(false);
        m_DribbletGiftBuyLab.gameObject.SetActive(false);
        m_ShowDeadGiftBoxClickCount = PlatformSDKManager.instance.aldeniaSdk.ShowDeadGiftBoxClickTimes();
        isOutOfTime = false;
        isRessurectionFailed = false;
        isPopedCharge = false;
        GameManager.self.newReeurrectionTimes++;
        heart_TW_Scale.duration = 1f;
        // Pads to two digits: limitTime 5 gives "00:05", 12 gives "00:12".
        if (limitTime/10 >= 1)
        {
            timerlabel.text = "00:" + limitTime.ToString();
        }
        else
        {
            timerlabel.text = "00:0" + limitTime.ToString();
        }
        fillContent_Front.fillAmount = 0;
        ClickCount = 0;
        timer = 0;
        // Loaded from the SDK each time, replacing the inspector value of limitClickTimes.
        limitClickTimes = PlatformSDKManager.instance.aldeniaSdk.ClickLimitCounts;

        GameManager.self.isNewResurrectionFailed = false;
        isStartTiming = true;
        string roletype = "";
        // Role types not listed leave the label empty.
        switch ((RoleType)RoleManager.self.curRoleType)
        {
            case RoleType.熊大:
                roletype = "熊大";
                break;
            case RoleType.熊二:
                roletype = "熊二";
                break;
            case RoleType.光头强:
                roletype = "光头强";
                break;
        }
        RoleTypeLabel.text = roletype;
    }
    private int ClickCount = 0;
    private float timer = 0;
    /// <summary>
    /// 填充按钮动画
    /// </summary>
    public void fillBtn()
    {
        
        // Taps are split into thirds that add 0.5, 0.3 and 0.2 of the bar, summing to full: with a
        // limit of 30 each tap adds 0.05 for taps 0-9, 0.03 for 10-19 and 0.02 from 20 on.
        if (ClickCount < (int)(limitClickTimes/3))
        {
            fillContent_Front.fillAmount += 0.5f / (limitClickTimes / 3);
        }
        else if (ClickCount >= (int)(limitClickTimes / 3) && ClickCount < (int)(limitClickTimes / 3) * 2)
        {
            fillContent_Front.fillAmount += 0.3f / (limitClickTimes / 3);
        }
        else if (ClickCount >= (int)(limitClickTimes / 3) * 2)
        {
            fillContent_Front.fillAmount += 0.2f / (limitClickTimes / 3);
        }

        // ClickCount is incremented only at the end, so these compare against the zero-based index
        // of the current tap.
        if (ClickCount == m_ShowDeadGiftBoxClickCount-1)
        {
            m_DribbletGiftLab.gameObject.SetActive(true);
            m_DribbletGiftBuyLab.gameObject.SetActive(true);
        }

        if (ClickCount == m_ShowDeadGiftBoxClickCount)
        {
            // Starts purchase id 37; the result is delivered to PaymentManagerDemo's
            // onPaymentResult.
            PaymentManagerDemo.instance.paymentSdk.startPayment(37, new PaymentSDK.CallBackFunc(PaymentManagerDemo.instance.onPaymentResult));
            m_DribbletGiftLab.gameObject.SetActive(false);
            m_DribbletGiftBuyLab.gameObject.SetActive(false);
        }

        ClickCount++;
    }
    //计时器
    float changeCurveTimeBetween = 1;
    IEnumerator m_timer(int _limitTime)
    {
        yield return new WaitForSeconds(1f);
        passedTime++;
        int limitTime = _limitTime - passedTime;
    }

    private bool isRessurectionFailed = false;
    bool isStartTiming=false;//是否开始计时
    void Update()
    {
        if(isStartTiming)
        {
            timer += Time.deltaTime;
            // The shown second is floor(limitTime - timer + 1): with limit 5, timer 0.2 shows
            // "00:05" and timer 4.5 shows "00:01".
            if (Mathf.Floor(limitTime - timer +1) / 10 >= 1)
            {
                timerlabel.text =  "00:"+ Mathf.Floor(limitTime - timer + 1);
            }
            else 
            {
                timerlabel.text = "00:0" + Mathf.Floor(limitTime - timer +1);
            }
            float leftTime = limitTime - timer;
            // Bar and percent show the remaining time fraction; the percent truncates, so 2.49 s
            // of 5 shows 49%.
            fillcontent.fillAmount = leftTime / limitTime;
            fillamountPercent.text = ((int)((leftTime / limitTime) * 100)).ToString() + "%";
            changeCurveTimeBetween -= Time.deltaTime;
            if (changeCurveTimeBetween <= 0)
            {
                // Recomputed once a second so the heart beats faster as time runs out: at timer
                // 2.5 of 5 the duration is 0.5 s.
                heart_TW_Scale.duration = (1 - timer / limitTime) * 1;
                changeCurveTimeBetween = 1;
            }

            float f;
            if (leftTime < 3)
            {
                f = 3;
                warningMask.gameObject.SetActive(true);
                // In the last 3 seconds the mask alpha pulses as |sin(3 × leftTime)|.
                warningMask.color = new Color(1, 1, 1, Mathf.Abs(Mathf.Sin(leftTime * f)));
            }
        }
        // The outcome check runs every frame, whether or not timing is active.
        if (timer < limitTime)
        {
            isOutOfTime = false;
        }
        else
        {
            warningMask.gameObject.SetActive(false);
            isOutOfTime = true;
        }
        // Success needs the tap target before time runs out; failure is a timeout short of it or
        // an already set failure flag.
        if(!isOutOfTime && ClickCount >= limitClickTimes)
        {
            //complete
            onSuccess();
            
        }
        else if((isOutOfTime && ClickCount<limitClickTimes )|| isRessurectionFailed)
        {
            onFailed();
        }
    }
    public void onSuccess()
    {
        UIManager.self.showAlertTip("恭喜复活成功！", 3.3f);

        PlayerData.self.onSusuivalSuccuss(); 
        gameObject.SetActive(false);
    }
    private void onFailed()
    {
        // Deactivation stops Update, and OnEnable clears this flag for the next attempt.
        isRessurectionFailed = true;
        UIManager.self.showAlertTip("复活失败", 3.3f);
        GameManager.self.isNewResurrectionFailed = true;

        // PlayerPrefs flag, 1 for true and 0 by default, passed to ShowDieUI.
        bool is_showuserpowerUI = PlayerPrefs.GetInt("isShowFuckCount", 0) == 1;

        if (is_showuserpowerUI)
        {
            BearGameManager.getInstance().mInf.ShowDieUI(true);
        }
        else
        {
            BearGameManager.getInstance().mInf.ShowDieUI(false);
        }
        gameObject.SetActive(false);
    }

    public void onClose()
    {
       // Closing the panel counts as a failed revival.
       onFailed();
        
    }

    void OnGUI()
    {
    }
}
