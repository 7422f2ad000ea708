/*
 * Runs a red-envelope reward panel: on each enable it resets to level 1 and loops through closing,
 * animating and reopening a red envelope, or sometimes a lucky bag instead. initState is the hub:
 * it picks red envelope or lucky bag, loads the config row for the current level, and starts the
 * fly-in coroutines. Those end by showing an open button. Opening charges the cost, rolls fail,
 * normal or critical, builds and shuffles the reward strings, grants them and flies them out.
 * Progress points, daily open counts and the daily free open are stored through PlayerPrefs and
 * DateManager. Most transitions are chained through tween onFinished callbacks and coroutines, so
 * the order of calls matters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;


/// <summary>
/// Panel controller whose static self is set in Awake; other code can reach the live instance and
/// its public state (propsTemp, curType, failRate) through it.
/// </summary>
internal class RedEnvolopeUI : MonoBehaviour
{
    /// <summary>
    /// Number of opens today, read in OnEnable and written after each paid or free open under the
    /// key StrToday + "EnterTimes"; while it is below 3, non-free opens use a failRate of 0.
    /// </summary>
    [HideInInspector]
    public int todayOpenTimes = 0;
    public GameObject bk_luckybag;
    public AudioSource audiosourceExtra;
    private AudioSource audiosource;

    public AudioClip xiongerSpeakClip;
    public AudioClip redEnvelopeFlyOutClip;
    public AudioClip redEnvelopeOpenClip;

    public GameObject fingerGuide;
    public Vector3 fingerGuideTPtoLuckyBag;
    public Vector3 fingerGuideTPtoRedenvelop;

    public ParticleSystem paticleBoomOut;
    public ParticleSystem particleFlash;
    public ParticleSystem particleGrow;
    public ParticleSystem particleLuckyBag;
    public ParticleSystem redEnvelopeShake;

    public ParticleSystem redEnvelopeOpen;

    public GameObject diZuoObj;

    public GameObject label_effect;

    public GameObject close_btn;

    public GameObject luckybag_retrunBtn;

    public GameObject conversionBlank;

    /// <summary>
    /// Reward slots filled in addToPropContainer; index i shows propsTemp[i], so there must be at
    /// least as many slots as rewards built.
    /// </summary>
    public GameObject[] popsOut;
    public GameObject fillContent;
    public GameObject fillContentLabel;

    /// <summary>
    /// Fill fractions of the progress bar reached at the matching needpointN; setfillAmount
    /// interpolates linearly between neighbouring pairs.
    /// </summary>
    public float fillamout1 = 0.05f;
    public float fillamout2 = 0.18f;
    public float fillamout3 = 0.4f;
    public float fillamout4 = 0.62f;
    public float fillamout5 = 0.88f;

    /// <summary>
    /// Point thresholds that pair with fillamout1..5; they must be increasing, since each segment
    /// divides by the difference of two neighbours.
    /// </summary>
    public int needpoint1 = 10;
    public int needpoint2 = 25;
    public int needpoint3 = 88;
    public int needpoint4 = 188;
    public int needpoint5 = 500;

    /// <summary>
    /// Scratch lists for buildProps; cleanList empties them before each build.
    /// </summary>
    private List<string> rewardSelected = new List<string>();
    private List<string> rewardRate1 = new List<string>();
    private List<string> rewardRate2 = new List<string>();
    private List<string> rewards_prop = new List<string>();
    private List<string> propsConst = new List<string>();

    /// <summary>
    /// Final shuffled reward strings for the current open, each underscore-separated; read by
    /// GetRewards and showRewardTips.
    /// </summary>
    [HideInInspector]
    public List<string> propsTemp = new List<string>();

    private List<string> rewardTips = new List<string>();

    /// <summary>
    /// Date string taken once when the component is created and used as the prefix of the daily
    /// open-count key.
    /// </summary>
    private string StrToday = DateManager.Instance.getTodayStr();

    public TweenAlpha tsFillAmountFalshBoard;

    /// <summary>
    /// Static handle to the last instance that ran Awake.
    /// </summary>
    [HideInInspector]
    public static RedEnvolopeUI self;

    [HideInInspector]
    public bool isNeedFirstGuide;

    /// <summary>
    /// Red envelope level 1 to 3; reset to 1 in OnEnable and raised by one on each successful open,
    /// never above 3.
    /// </summary>
    [HideInInspector]
    public int level;

    /// <summary>
    /// Chosen in initState; decides whether this round shows the lucky bag or the red envelope, and
    /// which config row getItemsValue reads.
    /// </summary>
    private bool isLuckyBag = false;

    public GameObject openedTitle_Critical;
    public GameObject openedTitle_Lucky;

    private GameObject curTtile;

    public GameObject role_xdxm;
    public GameObject role_gtq;
    public GameObject role_dgxd;

    public GameObject redEnvelopeClosed;
    public GameObject redEnvelopeClosedlv1;
    public GameObject redEnvelopeClosedlv2;
    public GameObject redEnvelopeClosedlv3;

    TweenPosition redEnvelopeClosed_TP;
    TweenRotation redEnvelopeClosed_TR;
    TweenScale redEnvelopeClosed_TS;

    public GameObject redEnvelopeOpened;

    public GameObject openFailedPage;

    public GameObject LuckyBag;
    TweenPosition luckyBag_TP;

    /// <summary>
    /// Result of the last getOpenType roll; also used by GetRewards to decide whether anything is
    /// granted.
    /// </summary>
    [HideInInspector]
    public RedEnvelopeOpenType curType = RedEnvelopeOpenType.openNormal;

    /// <summary>
    /// Open cost as "type_amount", copied from the config row; parsed by setRedenvolopePrice and
    /// isCanOpenRedEnvolope.
    /// </summary>
    private string curCost;

    /// <summary>
    /// Percent chance, 0 to 100, that an open fails; compared with Random.Range(0, 100), so 30
    /// means 30 of 100 rolls fail.
    /// </summary>
    [HideInInspector]
    public int failRate;

    /// <summary>
    /// Percent chance of a critical, rolled only after the fail roll passes; a critical doubles
    /// each reward amount.
    /// </summary>
    private int criticalRate;

    /// <summary>
    /// Reward description string from the selected config row, parsed by buildProps.
    /// </summary>
    private string prop_Str;

    //luckybag
    private bool isDrawLuckyBag;
    /// <summary>
    /// When true, the lucky bag is chosen by a per-level percent roll; when false, it appears after
    /// two successful opens.
    /// </summary>
    private bool isLuckyBagByRate;
    /// <summary>
    /// Per-level lucky bag chances as "level_percent" pairs separated by commas, read by
    /// getLuckyBagDrawRate.
    /// </summary>
    private string LuckyBagDrawRate;

    /// <summary>
    /// Static flag that is true while the lucky bag background is shown; cleared in deactiveObjs.
    /// </summary>
    public static bool is_ShowLuckBag = false;

    #region pops
    public GameObject[] popsIn;

    public Transform[] pathIn_pop1;
    public Transform[] pathIn_pop2;
    public Transform[] pathIn_pop3;
    public Transform[] pathIn_pop4;
    //out
    public Transform[] pathOut_pop1_LuckyBag;
    public Transform[] pathOut_pop2_LuckyBag;
    public Transform[] pathOut_pop3_LuckyBag;
    public Transform[] pathOut_pop4_LuckyBag;
    public Transform[] pathOut_pop5_LuckyBag;
    public Transform[] pathOut_pop6_LuckyBag;

    public Transform[] pathOut_pop1_RedEnvolope_Level1;
    public Transform[] pathOut_pop2_RedEnvolope_Level1;
    public Transform[] pathOut_pop3_RedEnvolope_Level1;
    public Transform[] pathOut_pop4_RedEnvolope_Level1;

    public Transform[] pathOut_pop1_RedEnvolope_Level2;
    public Transform[] pathOut_pop2_RedEnvolope_Level2;
    public Transform[] pathOut_pop3_RedEnvolope_Level2;
    public Transform[] pathOut_pop4_RedEnvolope_Level2;
    public Transform[] pathOut_pop5_RedEnvolope_Level2;

    public Transform[] pathOut_pop1_RedEnvolope_Level3;
    public Transform[] pathOut_pop2_RedEnvolope_Level3;
    public Transform[] pathOut_pop3_RedEnvolope_Level3;
    public Transform[] pathOut_pop4_RedEnvolope_Level3;
    public Transform[] pathOut_pop5_RedEnvolope_Level3;
    public Transform[] pathOut_pop6_RedEnvolope_Level3;

    /// <summary>
    /// Path handed to the current pop's Path_tween; shared by the fly-in and fly-out coroutines,
    /// and used right after it is assigned.
    /// </summary>
    private Transform[] curPath;
    #endregion

    #region Btns
    public GameObject btn_OpenRedEnvolope;
    public GameObject btn_OpenLuckyBag;
    public GameObject btn_DrawRedEnvolope;
    public GameObject btn_DrawLuckyBag;
    #endregion

    /// <summary>
    /// Successful opens since the panel was enabled or since a lucky bag was opened or closed; two
    /// or more triggers the lucky bag when it is not chosen by rate.
    /// </summary>
    private int openRedEnvelopeSuccessCounts;
    public UILabel label_DrawLuckyPrice;
    /// <summary>
    /// Progress points stored under "redEnvolopePoint"; each open adds 1, 2 or 3 depending on
    /// level.
    /// </summary>
    [HideInInspector]
    public int curPoint;

    /// <summary>
    /// True only from OnEnable until the first popsFlyIn, so the first entry shows the slower
    /// preview in firstInPopsShow.
    /// </summary>
    private bool isEnterActivity;

    /// <summary>
    /// TweenPosition added at runtime by LuckyBagOut and destroyed when it finishes.
    /// </summary>
    TweenPosition tpLuckyBag = null;

    public Vector3 tpLuckyBag_from;
    public Vector3 tpLuckyBag_to;

    /// <summary>
    /// Runtime tween for PlayRedEnvelopeClosedFlyUp, destroyed when it finishes.
    /// </summary>
    TweenPosition tpRedEnvelopeUp = null;

    public Vector3 tpRedEnvelope_up_from;
    public Vector3 tpRedEnvelope_up_to;

    /// <summary>
    /// Runtime rotation tween for the red envelope fly-out, destroyed when it finishes.
    /// </summary>
    TweenRotation trRedEnvelope = null;

    public Vector3 trRedEnvelope_from;
    public Vector3 trRedEnvelope_to;

    /// <summary>
    /// Every config row, loaded once in Awake; getItemsValue filters it on each initState.
    /// </summary>
    private List<RedPaperConfigItem> redpaperConfigs = new List<RedPaperConfigItem>();

    public GameObject label_cost;
    public GameObject sprite_cost;
    public GameObject FreePrice;

    /// <summary>
    /// Role offered in the lucky bag; CreateRandomRole sets it, and it stays 结束 when no role can be
    /// offered.
    /// </summary>
    private LuckBagRole curLuckyBagRole;

    /// <summary>
    /// Waits two seconds so the opening animation plays first, then pops a "+level" label; when its
    /// scale tween ends, the label hides and the bar is redrawn for the points added at the tap.
    /// </summary>
    IEnumerator openExtraTween()
    {
        yield return new WaitForSeconds(1.0f);
        yield return new WaitForSeconds(1.0f);
        label_effect.GetComponent<UILabel>().text = "+" + level.ToString();
        label_effect.GetComponent<TweenScale>().ResetToBeginning();
        label_effect.SetActive(true);
        label_effect.GetComponent<TweenScale>().PlayForward();
        // Clearing onFinished first keeps callbacks from earlier opens from piling up on the same
        // tween.
        label_effect.GetComponent<TweenScale>().onFinished.Clear();
        label_effect.GetComponent<TweenScale>().SetOnFinished(() =>
        {
            label_effect.SetActive(false);

            setfillAmount();
        });
    }

    /// <summary>
    /// Maps curPoint onto the bar piecewise. Example: curPoint 50 with the default values falls in
    /// the 25..88 segment, so t = 25/63 ≈ 0.397 and fill = 0.18 + 0.22 × 0.397 ≈ 0.267. Mathf.Lerp
    /// clamps t, so any value at or above needpoint5 shows fillamout5.
    /// </summary>
    void setfillAmount()
    {
        if (curPoint < needpoint1)
        {
            fillContent.transform.GetComponent<UISprite>().fillAmount = Mathf.Lerp(0.0f, fillamout1, (float)curPoint / needpoint1);
        }
        else if (curPoint < needpoint2)
        {
            fillContent.transform.GetComponent<UISprite>().fillAmount = Mathf.Lerp(fillamout1, fillamout2, (float)(curPoint - needpoint1) / (needpoint2 - needpoint1));
        }
        else if (curPoint < needpoint3)
        {
            fillContent.transform.GetComponent<UISprite>().fillAmount = Mathf.Lerp(fillamout2, fillamout3, (float)(curPoint - needpoint2) / (needpoint3 - needpoint2));
        }
        else if (curPoint < needpoint4)
        {
            fillContent.transform.GetComponent<UISprite>().fillAmount = Mathf.Lerp(fillamout3, fillamout4, (float)(curPoint - needpoint3) / (needpoint4 - needpoint3));
        }
        else
        {
            fillContent.transform.GetComponent<UISprite>().fillAmount = Mathf.Lerp(fillamout4, fillamout5, (float)(curPoint - needpoint4) / (needpoint5 - needpoint4));
        }
        fillContentLabel.transform.GetComponent<UILabel>().text = curPoint.ToString() + "/" + "500";
    }

    /// <summary>
    /// Stops the tweens on the red envelope and the bag so that they do not run on into the next
    /// state.
    /// </summary>
    private void closeTween()
    {
        redEnvelopeClosed_TP.enabled = false;
        redEnvelopeClosed_TR.enabled = false;
        redEnvelopeClosed_TS.enabled = false;
        luckyBag_TP.enabled = false;
    }

    private void CloseModels()
    {
        role_xdxm.SetActive(false);
        role_gtq.SetActive(false);
        role_dgxd.SetActive(false);
        diZuoObj.SetActive(false);
    }

    /// <summary>
    /// Shows the model for curLuckyBagRole; if the role is 结束, no model is shown.
    /// </summary>
    private void setRoleModel()
    {
        switch (curLuckyBagRole)
        {
            case LuckBagRole.功夫熊大:
                role_xdxm.SetActive(true);
                break;
            case LuckBagRole.光头强:
                role_gtq.SetActive(true);
                break;
            case LuckBagRole.动感熊大:
                role_dgxd.SetActive(true);
                break;
        }
    }

    private void closeRedEnvelopelvs()
    {
        redEnvelopeClosedlv1.SetActive(false);
        redEnvelopeClosedlv2.SetActive(false);
        redEnvelopeClosedlv3.SetActive(false);
    }

    /// <summary>
    /// Two independent rolls in 0..99. The first fails when it is below failRate; otherwise the
    /// second gives a critical when it is below criticalRate. With failRate 20 and criticalRate 10,
    /// about 20% fail, 8% are critical and 72% are normal.
    /// </summary>
    private void getOpenType()
    {
        int randomNum = UnityEngine.Random.Range(0, 100);

        Debug.Log("randomNum+failRate" + randomNum + "+" + failRate);
        if (randomNum < failRate)
        {
            curType = RedEnvelopeOpenType.openFailed;
        }
        else
        {
            int randomForCritical = UnityEngine.Random.Range(0, 100);
            if (randomForCritical < criticalRate)
            {
                curType = RedEnvelopeOpenType.openCritical;
            }
            else
            {
                curType = RedEnvelopeOpenType.openNormal;
            }
        }

        Debug.Log("curType" + curType);
    }

    private void cleanList()
    {
        rewardSelected.Clear();
        rewardRate1.Clear();
        rewardRate2.Clear();
        rewards_prop.Clear();
        propsConst.Clear();
    }

    /// <summary>
    /// Picks one config row and copies its values into fields. Only rows whose chanel is "common"
    /// count. A lucky bag uses the level-0 row, and only for prop_Str. If today's free open has not
    /// been taken, the level-4 row is used. Otherwise the curLevel row is used, with failRate
    /// forced to 0 for the first three opens of the day. When several rows match, the last one
    /// wins.
    /// </summary>
    private void getItemsValue(List<RedPaperConfigItem> configs, int curLevel)
    {
        List<RedPaperConfigItem> temp = new List<RedPaperConfigItem>();
        string testProp = PlatformSDKManager.instance.scriptDefineSymbol;

        for (int i = 0; i < configs.Count; i++)
        {
            if (configs[i].chanel == "common")
            {
                temp.Add(configs[i]);
            }
        }

        for (int i = 0; i < temp.Count; i++)
        {
            if (isLuckyBag)
            {

                if (temp[i].level == 0)
                {
                    prop_Str = temp[i].prop_Str;

                }
            }
            else
            {
                if (!DateManager.Instance.isTodayActivityTaken(RoleUI.self.redEnvelopeActivity))
                {
                    if (temp[i].level == 4)
                    {
                        prop_Str = temp[i].prop_Str;
                        failRate = temp[i].failRate;
                        criticalRate = temp[i].criticalRate;
                        curCost = temp[i].cost;
                    }
                }
                else
                {
                    if (temp[i].level == curLevel)
                    {
                        curCost = temp[i].cost;
                        if (todayOpenTimes < 3)
                        {

                            UnityEngine.Debug.Log("todayOpenTimes" + todayOpenTimes);
                            failRate = 0;
                        }
                        else
                        {
                            failRate = temp[i].failRate;
                        }


                        criticalRate = temp[i].criticalRate;
                        prop_Str = temp[i].prop_Str;
                    }
                }
            }


        }

        // An SDK-provided string of "level_rate" pairs can override failRate for the current
        // level. It is applied after the row selection, so it also replaces the zero used for the
        // first three opens.
        if (PlatformSDKManager.instance.aldeniaSdk.isRedEnvelopeOpenFailedControl)
        {
            string[] strArr = PlatformSDKManager.instance.aldeniaSdk.RedEnvelopeOpenFailedRate.Split(',');
            for (int i = 0; i < strArr.Length; i++)
            {
                string[] str = strArr[i].Split('_');
                if (int.Parse(str[0]) == level)
                {
                    failRate = int.Parse(str[1]);
                }
            }
        }
    }

    /// <summary>
    /// Parses "type:value" entries separated by commas. Type 1 splits the value on '/' and drops
    /// one random entry, so "a/b/c" keeps two. Types 2 and 3 are "chance?x/y" and keep x when a
    /// 0..99 roll is below chance, otherwise y. Any other type adds the value unchanged. The
    /// results are joined in the order picked, rate1, rate2, const.
    /// </summary>
    private void buildProps(string prop_string)
    {
        cleanList();

        string dt = prop_string;

        string[] pairs = dt.Split(',');


        for (int i = 0; i < pairs.Length; i++)
        {
            string[] temp1 = pairs[i].Split(':');
            string typeId = temp1[0];
            switch (int.Parse(typeId))
            {
                case 1:
                    List<string> vs1 = temp1[1].Split('/').ToList<string>();
                    int num = UnityEngine.Random.Range(0, vs1.Count);
                    vs1.RemoveAt(num);
                    // The list from the split replaces rewardSelected, so the entries appended
                    // below go into this same list object through rewards_prop.
                    rewardSelected = vs1;
                    break;

                case 2:
                    List<string> vs2 = temp1[1].Split('?').ToList<string>();
                    int num2 = UnityEngine.Random.Range(0, 100);
                    int target2 = int.Parse(vs2[0]);
                    string[] jj = vs2[1].Split('/');

                    if (num2 < target2)
                    {
                        rewardRate1.Add(jj[0]);
                    }
                    else
                    {
                        rewardRate1.Add(jj[1]);
                    }


                    break;

                case 3:
                    List<string> vs3 = temp1[1].Split('?').ToList<string>();
                    int num3 = UnityEngine.Random.Range(0, 100);
                    int target3 = int.Parse(vs3[0]);
                    string[] jj4 = vs3[1].Split('/');

                    if (num3 < target3)
                    {
                        rewardRate2.Add(jj4[0]);
                    }
                    else
                    {
                        rewardRate2.Add(jj4[1]);
                    }

                    break;

                default:
                    propsConst.Add(temp1[1]);
                    break;

            }
        }

        // If there was no type-1 entry, this is the list cleanList emptied, and only the other
        // groups end up in it.
        rewards_prop = rewardSelected;

        for (int i = 0; i < rewardRate1.Count; i++)
        {
            rewards_prop.Add(rewardRate1[i]);
        }

        for (int i = 0; i < rewardRate2.Count; i++)
        {
            rewards_prop.Add(rewardRate2[i]);
        }

        for (int i = 0; i < propsConst.Count; i++)
        {
            rewards_prop.Add(propsConst[i]);
        }

        // At level 2 with a zero fail rate, each reward whose first field is 3 is swapped for
        // "10_1_1". The i-- rechecks the index whose item just moved down. The appended item
        // starts with 10, so the loop still ends.
        if (level == 2 && failRate == 0)
        {
            for (int i = 0; i < rewards_prop.Count; i++)
            {
                string str = rewards_prop[i];
                string[] tttp = str.Split('_');
                if (int.Parse(tttp[0]) == 3)
                {
                    rewards_prop.Remove(rewards_prop[i]);
                    rewards_prop.Add("10_1_1");
                    i--;
                }
            }
        }
    }

    /// <summary>
    /// Moves the built rewards into propsTemp in random order, leaving rewards_prop empty. It then
    /// fills one popsOut slot per reward. A reward whose last underscore field is "0" gets no glow,
    /// and on a critical red envelope each amount is doubled before the icon is set.
    /// </summary>
    private void addToPropContainer()
    {
        propsTemp.Clear();
        int rd;
        while (rewards_prop.Count > 0)
        {
            rd = UnityEngine.Random.Range(0, rewards_prop.Count);
            propsTemp.Add(rewards_prop[rd]);
            rewards_prop.RemoveAt(rd);
        }

        setPopsEmpty();
        // Loops over popsIn.Length while indexing popsOut, so popsOut must be at least as long as
        // popsIn.
        for (int i = 0; i < popsIn.Length; i++)
        {
            popsOut[i].SetActive(false);
        }
        for (int i = 0; i < propsTemp.Count; i++)
        {
            popsOut[i].transform.GetChild(0).localPosition = Vector3.zero;

            popsOut[i].transform.GetChild(0).gameObject.SetActive(true);



            string str = propsTemp[i];
            string[] result = str.Split(new char[1] { '_' });
            if (result[result.Length - 1] == "0")
            {

                popsOut[i].transform.GetChild(0).FindChild("LightGlow 1").gameObject.SetActive(false);
            }
            else
            {

                popsOut[i].transform.GetChild(0).FindChild("LightGlow 1").gameObject.SetActive(true);
            }


            if (!isLuckyBag)
            {
                if (curType == RedEnvelopeOpenType.openCritical)
                {
                    string str1 = propsTemp[i];
                    string[] tempStr = str1.Split('_');
                    // Rewards whose first field is "1" keep the amount in the third field; all
                    // others keep it in the second. So "2_50_1" becomes "2_100_1" and "1_7_3"
                    // becomes "1_7_6".
                    if (tempStr[0] == "1")
                    {
                        tempStr[2] = (int.Parse(tempStr[2]) * 2).ToString();
                    }
                    else
                    {
                        tempStr[1] = (int.Parse(tempStr[1]) * 2).ToString();
                    }
                    string temStr = string.Join("_", tempStr);
                    propsTemp[i] = temStr;
                }
            }
            WordConfig.SetPropPic(propsTemp[i], popsOut[i].transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// Grants every reward in propsTemp for a normal or critical result and nothing for a failure.
    /// </summary>
    private void GetRewards(RedEnvelopeOpenType curtype)
    {

        for (int i = 0; i < propsTemp.Count; i++)
        {
            if (curtype == RedEnvelopeOpenType.openNormal || curtype == RedEnvelopeOpenType.openCritical)
                WordConfig.addUserItem(propsTemp[i]);
        }
    }

    /// <summary>
    /// Returns the rewards as a comma-separated string with the last underscore field removed from
    /// each, so "2_50_1,1_7_3" becomes "2_50,1_7". An empty propsTemp gives an empty string.
    /// </summary>
    public string showRewardTips()
    {

        List<string> origList = new List<string>();

        for (int i = 0; i < propsTemp.Count; i++)
        {
            string[] strss = propsTemp[i].Split(new char[1] { '_' });

            List<string> lisss = strss.ToList<string>();

            lisss.RemoveAt(lisss.Count - 1);

            string[] strsss = lisss.ToArray();

            string str = string.Join("_", strsss);

            origList.Add(str);
        }
        string[] oarr = origList.ToArray();

        string s = string.Join(",", oarr);

        return s;
    }

    /// <summary>
    /// Hides the button and starts the next round at the current level.
    /// </summary>
    public void btn_DrawRedEnvolopeFun()
    {
        btn_DrawRedEnvolope.SetActive(false);
        initState();
    }

    /// <summary>
    /// Sets the buy-all price text for the offered role; for 结束 the previous text stays.
    /// </summary>
    private void setLuckyBagPrice()
    {
        label_cost.SetActive(false);
        switch (curLuckyBagRole)
        {
            case LuckBagRole.功夫熊大:
                label_DrawLuckyPrice.text = "5元 购买全部";
                break;
            case LuckBagRole.光头强:
                label_DrawLuckyPrice.text = "10元 购买全部";
                break;
            case LuckBagRole.动感熊大:
                label_DrawLuckyPrice.text = "12元 购买全部";
                break;
        }
    }

    /// <summary>
    /// Starts the platform payment for the offered role, with the result going to
    /// PaymentManagerDemo.onPaymentResult. If no role was offered, it goes straight back to a new
    /// round.
    /// </summary>
    public void btn_DrawLuckyBagFun()
    {
        btn_DrawLuckyBag.SetActive(false);
        switch (curLuckyBagRole)
        {
            case LuckBagRole.功夫熊大:
                PaymentManagerDemo.instance.paymentSdk.startPayment(28, new PaymentSDK.CallBackFunc(PaymentManagerDemo.instance.onPaymentResult));
                break;
            case LuckBagRole.光头强:
                PaymentManagerDemo.instance.paymentSdk.startPayment(45, new PaymentSDK.CallBackFunc(PaymentManagerDemo.instance.onPaymentResult));
                break;
            case LuckBagRole.动感熊大:
                PaymentManagerDemo.instance.paymentSdk.startPayment(46, new PaymentSDK.CallBackFunc(PaymentManagerDemo.instance.onPaymentResult));
                break;

            default:
                initState();
                break;
        }
    }

    public void btnOpenAfterFailed()//消失开始 恢复关闭红包
    {
        initState();
    }


    /// <summary>
    /// Caches the configs, the SDK lucky bag settings and the prefab tweens once; self must be set
    /// here before other code calls into the panel.
    /// </summary>
    void Awake()
    {
        self = this;
        RedPaperManager.Instance.LoadCfg();
        redpaperConfigs = RedPaperManager.Instance.GetConfigs();
        audiosource = GetComponent<AudioSource>();
        isDrawLuckyBag = PlatformSDKManager.instance.aldeniaSdk.isDrawLuckyBag;
        isLuckyBagByRate = PlatformSDKManager.instance.aldeniaSdk.isLuckyBagByRate;
        LuckyBagDrawRate = PlatformSDKManager.instance.aldeniaSdk.LuckyBagDrawRate;
        redEnvelopeClosed_TP = redEnvelopeClosed.transform.GetComponent<TweenPosition>();
        redEnvelopeClosed_TR = redEnvelopeClosed.transform.GetComponent<TweenRotation>();
        redEnvelopeClosed_TS = redEnvelopeClosed.transform.GetComponent<TweenScale>();
        luckyBag_TP = LuckyBag.transform.GetComponent<TweenPosition>();
    }

    /// <summary>
    /// Each time the panel opens, it reloads today's open count, resets the success count and the
    /// level, and marks this as a fresh entry so initState uses the slow first fly-in.
    /// </summary>
    private void OnEnable()
    {
        todayOpenTimes = PlayerPrefs.GetInt(StrToday + "EnterTimes", 0);
        openRedEnvelopeSuccessCounts = 0;
        level = 1;
        isEnterActivity = true;
        initState();
        audiosourceExtra.Stop();
        audiosourceExtra.PlayOneShot(xiongerSpeakClip);
    }

    /// <summary>
    /// The close button appears three seconds into a red-envelope round; Update only closes on
    /// Escape while it is active.
    /// </summary>
    IEnumerator showCloseBtn()
    {
        yield return new WaitForSeconds(3.0f);
        close_btn.SetActive(true);
    }

    private void closeprice()
    {
        label_cost.SetActive(false);
        sprite_cost.SetActive(false);
        FreePrice.SetActive(false);
    }

    /// <summary>
    /// Coroutine that starts a new round after a delay, giving tips time to show first.
    /// </summary>
    public IEnumerator initStateAfterTips(float time)
    {
        yield return new WaitForSeconds(time);
        initState();
    }

    /// <summary>
    /// Resets every visual piece to hidden so that initState can build one state from scratch.
    /// </summary>
    private void deactiveObjs()
    {
        closeprice();

        closeRedEnvelopelvs();

        CloseModels();

        closeTween();

        closeTitles();
        closeBtns();
        closeRedEnvelope_LuckyBag();
        bk_luckybag.SetActive(false);
        is_ShowLuckBag = false;

        fingerGuide.SetActive(false);

        for (int i = 0; i < popsOut.Length; i++)
        {
            popsOut[i].SetActive(false);
        }
    }

    /// <summary>
    /// Starts a round. It hides everything, redraws the bar and shows the closed envelope for the
    /// level. It then decides red envelope or lucky bag, loads config values, and starts the
    /// matching fly-in. getItemsValue must run after isLuckyBag is decided because it branches on
    /// it.
    /// </summary>
    private void initState()
    {
        deactiveObjs();

        redEnvelopeOpen.Stop();

        setfillAmount();

        switch (level)
        {
            case 1:
                redEnvelopeClosedlv1.SetActive(true);
                break;
            case 2:
                redEnvelopeClosedlv2.SetActive(true);
                break;
            case 3:
                redEnvelopeClosedlv3.SetActive(true);
                break;
        }
        redEnvelopeClosed.transform.localScale = new Vector3(0.5f, 0.5f, 1);
        curPoint = PlayerPrefs.GetInt("redEnvolopePoint", 0);

        if (isDrawLuckyBag)
        {
            if (isLuckyBagByRate)
            {
                // Example: LuckyBagDrawRate "1_10,2_20,3_30" at level 2 gives 20, so rolls 0..19
                // of 0..99 show the bag.
                int rateNum = getLuckyBagDrawRate(LuckyBagDrawRate, level);
                int ran = UnityEngine.Random.Range(0, 100);
                if (ran < rateNum)
                {
                    isLuckyBag = true;
                }
                else
                {
                    isLuckyBag = false;
                }
            }
            else
            {
                if (openRedEnvelopeSuccessCounts >= 2)
                {
                    isLuckyBag = true;
                }
                else
                {
                    isLuckyBag = false;
                }
            }
        }
        // Once roles 4, 8 and 9 are all unlocked, the lucky bag is never shown, since it has no
        // role left to offer.
        if (RoleManager.self.IsRoleUnlock(4) && RoleManager.self.IsRoleUnlock(8) && RoleManager.self.IsRoleUnlock(9))
        {
            isLuckyBag = false;
        }
        getItemsValue(redpaperConfigs, level);
        if (isLuckyBag)
        {
            conversionBlank.SetActive(false);
            openedTitle_Lucky.SetActive(true);
            is_ShowLuckBag = true;
            bk_luckybag.SetActive(true);
            LuckyBag.SetActive(true);
            LuckyBagOut(0.5f);
            LuckyBag.transform.localPosition = new Vector3(0, 500, 0);
        }
        else
        {
            conversionBlank.SetActive(true);
            StartCoroutine(showCloseBtn());

            // The first open of the day is free, so the free tag shows in place of the cost.
            if (!DateManager.Instance.isTodayActivityTaken(RoleUI.self.redEnvelopeActivity))
            {
                FreePrice.SetActive(true);
            }
            else
            {
                setRedenvolopePrice(curCost);
            }
            redEnvelopeClosed.transform.localScale = new Vector3(0.5f, 0.5f, 1);
            redEnvelopeClosed.transform.localPosition = new Vector3(0, 200, 0);

            if (isEnterActivity)
            {
                StartCoroutine(firstInPopsShow(2.0f));
            }
            else
            {
                StartCoroutine(popsFlyIn(0.2f));
            }
        }


    }

    /// <summary>
    /// On the first entry, waits, places each of the four pops at the start of its path, waits
    /// again, then runs the slower fly-in. Only indexes 0..3 get a start position.
    /// </summary>
    IEnumerator firstInPopsShow(float time)
    {
        yield return new WaitForSeconds(time);
        for (int i = 0; i < popsIn.Length; i++)
        {
            popsIn[i].transform.parent.localScale = Vector3.one;
            switch (i)
            {
                case 0:
                    popsIn[i].transform.localPosition = pathIn_pop1[0].localPosition;
                    break;
                case 1:
                    popsIn[i].transform.localPosition = pathIn_pop2[0].localPosition;
                    break;
                case 2:
                    popsIn[i].transform.localPosition = pathIn_pop3[0].localPosition;
                    break;
                case 3:
                    popsIn[i].transform.localPosition = pathIn_pop4[0].localPosition;
                    break;
            }
            popsIn[i].SetActive(true);
        }
        yield return new WaitForSeconds(time);
        StartCoroutine(popsFlyIn(0.4f));
    }

    private void closeRedEnvelope_LuckyBag()
    {
        redEnvelopeClosed.SetActive(false);
        redEnvelopeOpened.SetActive(false);
        LuckyBag.SetActive(false);
    }

    private void closeBtns()
    {
        openFailedPage.SetActive(false);
        btn_OpenRedEnvolope.SetActive(false);
        btn_OpenLuckyBag.SetActive(false);
        btn_DrawLuckyBag.SetActive(false);
        btn_DrawRedEnvolope.SetActive(false);
        luckybag_retrunBtn.SetActive(false);
        close_btn.SetActive(false);
    }

    /// <summary>
    /// Adds a fresh one-shot TweenPosition each time and destroys it on finish, then continues with
    /// onTPluckybagFinish. Clearing onFinished keeps only this callback.
    /// </summary>
    private void LuckyBagOut(float time)
    {
        tpLuckyBag = LuckyBag.AddComponent<TweenPosition>();

        tpLuckyBag.from = tpLuckyBag_from;
        tpLuckyBag.to = tpLuckyBag_to;

        tpLuckyBag.duration = time;
        tpLuckyBag.style = UITweener.Style.Once;
        tpLuckyBag.ResetToBeginning();
        tpLuckyBag.PlayForward();
        tpLuckyBag.onFinished.Clear();
        tpLuckyBag.SetOnFinished(() =>
        {
            Destroy(tpLuckyBag);
            onTPluckybagFinish();
        });
    }

    /// <summary>
    /// Once the bag has arrived, it starts the pops flying in, replays the bag's own tween for one
    /// second and restarts its particles.
    /// </summary>
    private void onTPluckybagFinish()
    {
        StartCoroutine(popsFlyIn(0.2f));
        luckyBag_TP.duration = 1.0f;
        luckyBag_TP.ResetToBeginning();
        luckyBag_TP.PlayForward();
        particleLuckyBag.Stop();
        particleLuckyBag.Play();
    }

    /// <summary>
    /// Leaving the lucky bag resets the success count, so two more successful opens are needed
    /// before the count-based bag appears again.
    /// </summary>
    public void btn_LuckyBagCancel()
    {
        openRedEnvelopeSuccessCounts = 0;
        initState();
    }

    /// <summary>
    /// Moves the closed envelope up with a one-shot runtime tween, destroys it on finish and chains
    /// into the rotation fly-out.
    /// </summary>
    private void PlayRedEnvelopeClosedFlyUp(float time)
    {
        tpRedEnvelopeUp = redEnvelopeClosed.gameObject.AddComponent<TweenPosition>();
        redEnvelopeClosed.transform.localPosition = tpRedEnvelope_up_from;
        tpRedEnvelopeUp.from = tpRedEnvelope_up_from;
        tpRedEnvelopeUp.to = tpRedEnvelope_up_to;
        tpRedEnvelopeUp.duration = time;
        tpRedEnvelopeUp.style = UITweener.Style.Once;
        tpRedEnvelopeUp.ResetToBeginning();
        tpRedEnvelopeUp.PlayForward();
        tpRedEnvelopeUp.onFinished.Clear();
        tpRedEnvelopeUp.SetOnFinished(() =>
        {
            Destroy(tpRedEnvelopeUp);
            redEnvelopeClosed_FlyOut_next(1.0f);
        }
        );

    }

    /// <summary>
    /// Flies each pop along its path, staggered by Duration seconds. After one more second the pops
    /// hide, and either the envelope flies out or the lucky bag waits for a tap. Only four paths
    /// exist, so any pop past index 3 reuses the last path.
    /// </summary>
    IEnumerator popsFlyIn(float Duration)
    {
        if (isEnterActivity)
        {
            isEnterActivity = false;
        }

        for (int i = 0; i < popsIn.Length; i++)
        {
            switch (i)
            {
                case 0:
                    curPath = pathIn_pop1;
                    break;
                case 1:
                    curPath = pathIn_pop2;
                    break;
                case 2:
                    curPath = pathIn_pop3;
                    break;
                case 3:
                    curPath = pathIn_pop4;
                    break;

            }
            popsIn[i].SetActive(true);
            popsIn[i].transform.parent.GetComponent<TweenScale>().ResetToBeginning();
            popsIn[i].transform.parent.GetComponent<TweenScale>().PlayForward();
            popsIn[i].transform.GetComponent<Path_tween>().startCustomPath(curPath);
            yield return new WaitForSeconds(Duration);
        }

        yield return new WaitForSeconds(1.0f);
        for (int i = 0; i < popsIn.Length; i++)
        {
            popsIn[i].SetActive(false);
        }
        if (!isLuckyBag)
        {
            redEnvelopeClosed.SetActive(true);
            paticleBoomOut.Stop();
            paticleBoomOut.Play();
            redEnvelopeClosed_FlyOut_next(1.0f);
            audiosource.Stop();
            audiosource.PlayOneShot(redEnvelopeFlyOutClip);
        }
        else
        {
            //设置福袋场景
            fingerGuide.transform.localPosition = fingerGuideTPtoLuckyBag;
            fingerGuide.SetActive(true);
            fingerGuide.transform.GetComponent<UISpriteAnimation>().enabled = true;

            btn_OpenLuckyBag.SetActive(true);
        }
    }

    /// <summary>
    /// Spins the envelope with a one-shot runtime rotation tween and plays the prefab scale tween
    /// together with it. When the rotation ends, the tween is destroyed and trRedEnvelopeFinished
    /// shows the open prompt.
    /// </summary>
    private void redEnvelopeClosed_FlyOut_next(float time)
    {
        trRedEnvelope = redEnvelopeClosed.AddComponent<TweenRotation>();
        redEnvelopeClosed.transform.localRotation = Quaternion.Euler(trRedEnvelope_from);
        trRedEnvelope.from = trRedEnvelope_from;
        trRedEnvelope.to = trRedEnvelope_to;
        trRedEnvelope.duration = time;
        trRedEnvelope.style = UITweener.Style.Once;
        trRedEnvelope.ResetToBeginning();
        trRedEnvelope.PlayForward();
        trRedEnvelope.onFinished.Clear();
        trRedEnvelope.SetOnFinished(() =>
        {
            Destroy(trRedEnvelope);
            trRedEnvelopeFinished();
        }
        );

        redEnvelopeClosed_TS.duration = time;
        redEnvelopeClosed_TS.ResetToBeginning();
        redEnvelopeClosed_TS.PlayForward();

    }

    /// <summary>
    /// Clears the leftover rotation and points the finger guide at the envelope. It then enables
    /// the open button and starts the envelope's idle position tween.
    /// </summary>
    private void trRedEnvelopeFinished()
    {
        redEnvelopeClosed.transform.localRotation = Quaternion.identity;
        fingerGuide.transform.localPosition = fingerGuideTPtoRedenvelop;
        fingerGuide.SetActive(true);
        fingerGuide.transform.GetComponent<UISpriteAnimation>().enabled = true;
        btn_OpenRedEnvolope.SetActive(true);

        redEnvelopeClosed_TP.ResetToBeginning();
        redEnvelopeClosed_TP.PlayForward();
    }

    private void closeTitles()
    {
        openedTitle_Critical.SetActive(false);
        openedTitle_Lucky.SetActive(false);
    }

    /// <summary>
    /// Hides the icon child of each slot up to popsIn.Length before new icons are set.
    /// </summary>
    private void setPopsEmpty()
    {
        for (int i = 0; i < popsIn.Length; i++)
        {
            popsOut[i].transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Plays the open effects, and after one second swaps the closed envelope for the result.
    /// Success builds rewards, starts the fly-out and raises the level. GetRewards then grants them
    /// unless the result was a failure.
    /// </summary>
    IEnumerator openRedEnvolop(RedEnvelopeOpenType type)
    {

        close_btn.SetActive(false);
        redEnvelopeClosed_TR.ResetToBeginning();
        redEnvelopeClosed_TR.PlayForward();

        tsFillAmountFalshBoard.ResetToBeginning();
        tsFillAmountFalshBoard.PlayForward();
        audiosource.Stop();
        audiosource.PlayOneShot(redEnvelopeOpenClip);
        redEnvelopeShake.Stop();
        redEnvelopeShake.Play();

        yield return new WaitForSeconds(1.0f);
        redEnvelopeClosed.transform.localRotation = Quaternion.identity;
        redEnvelopeOpen.Stop();
        redEnvelopeOpen.Play();


        redEnvelopeClosed.SetActive(false);

        switch (type)
        {
            case RedEnvelopeOpenType.openFailed:

                openFailedPage.SetActive(true);

                break;

            case RedEnvelopeOpenType.openNormal:
                openRedEnvelopeSuccessCounts++;

                buildProps(prop_Str);
                addToPropContainer();

                redEnvelopeOpened.SetActive(true);
                // popsFlyOut reads level before its first yield, which happens inside this call,
                // so the fly-out uses the level the envelope was opened at and the increment below
                // applies from the next round.
                StartCoroutine(popsFlyOut(0.2f));
                if (level < 3)
                {
                    level++;
                }

                break;

            case RedEnvelopeOpenType.openCritical:
                openRedEnvelopeSuccessCounts++;
                openedTitle_Critical.SetActive(true);
                buildProps(prop_Str);
                addToPropContainer();

                redEnvelopeOpened.SetActive(true);
                StartCoroutine(popsFlyOut(0.2f));
                if (level < 3)
                {
                    level++;
                }

                break;
        }
        GetRewards(curType);

        yield return 0;

    }

    /// <summary>
    /// Flies the reward slots out along the path set for the bag or the level: level 1 uses 4
    /// slots, level 2 uses 5, level 3 uses 6 and the bag uses all of popsOut. Each slot waits
    /// Duration before it starts. One second after the last one, the draw button (and the bag's
    /// return button) appear.
    /// </summary>
    IEnumerator popsFlyOut(float Duration)
    {
        if (isLuckyBag)
        {
            for (int i = 0; i < popsOut.Length; i++)
            {
                yield return new WaitForSeconds(Duration);
                switch (i)
                {
                    case 0:
                        curPath = pathOut_pop1_LuckyBag;
                        break;
                    case 1:
                        curPath = pathOut_pop2_LuckyBag;
                        break;
                    case 2:
                        curPath = pathOut_pop3_LuckyBag;
                        break;
                    case 3:
                        curPath = pathOut_pop4_LuckyBag;
                        break;
                    case 4:
                        curPath = pathOut_pop5_LuckyBag;
                        break;
                    case 5:
                        curPath = pathOut_pop6_LuckyBag;
                        break;
                }
                popsOut[i].SetActive(true);
                popsOut[i].transform.parent.parent.GetComponent<TweenScale>().ResetToBeginning();
                popsOut[i].transform.parent.parent.GetComponent<TweenScale>().PlayForward();

                popsOut[i].transform.GetComponent<Path_tween>().startCustomPath(curPath);
            }
            yield return new WaitForSeconds(1.0f);
            btn_DrawLuckyBag.SetActive(true);
            luckybag_retrunBtn.SetActive(true);
        }
        else
        {
            switch (level)
            {
                case 1:
                    for (int i = 0; i < 4; i++)
                    {
                        yield return new WaitForSeconds(Duration);
                        switch (i)
                        {
                            case 0:
                                curPath = pathOut_pop1_RedEnvolope_Level1;
                                break;
                            case 1:
                                curPath = pathOut_pop2_RedEnvolope_Level1;
                                break;
                            case 2:
                                curPath = pathOut_pop3_RedEnvolope_Level1;
                                break;
                            case 3:
                                curPath = pathOut_pop4_RedEnvolope_Level1;
                                break;

                        }
                        popsOut[i].SetActive(true);
                        popsOut[i].transform.parent.parent.GetComponent<TweenScale>().ResetToBeginning();
                        popsOut[i].transform.parent.parent.GetComponent<TweenScale>().PlayForward();

                        popsOut[i].transform.GetComponent<Path_tween>().startCustomPath(curPath);
                    }
                    break;
                case 2:
                    for (int i = 0; i < 5; i++)
                    {
                        yield return new WaitForSeconds(Duration);
                        switch (i)
                        {
                            case 0:
                                curPath = pathOut_pop1_RedEnvolope_Level2;
                                break;
                            case 1:
                                curPath = pathOut_pop2_RedEnvolope_Level2;
                                break;
                            case 2:
                                curPath = pathOut_pop3_RedEnvolope_Level2;
                                break;
                            case 3:
                                curPath = pathOut_pop4_RedEnvolope_Level2;
                                break;
                            case 4:
                                curPath = pathOut_pop5_RedEnvolope_Level2;
                                break;

                        }
                        popsOut[i].SetActive(true);
                        popsOut[i].transform.parent.parent.GetComponent<TweenScale>().ResetToBeginning();
                        popsOut[i].transform.parent.parent.GetComponent<TweenScale>().PlayForward();

                        popsOut[i].transform.GetComponent<Path_tween>().startCustomPath(curPath);
                    }
                    break;
                case 3:
                    for (int i = 0; i < 6; i++)
                    {
                        yield return new WaitForSeconds(Duration);
                        switch (i)
                        {
                            case 0:
                                curPath = pathOut_pop1_RedEnvolope_Level3;
                                break;
                            case 1:
                                curPath = pathOut_pop2_RedEnvolope_Level3;
                                break;
                            case 2:
                                curPath = pathOut_pop3_RedEnvolope_Level3;
                                break;
                            case 3:
                                curPath = pathOut_pop4_RedEnvolope_Level3;
                                break;
                            case 4:
                                curPath = pathOut_pop5_RedEnvolope_Level3;
                                break;
                            case 5:
                                curPath = pathOut_pop6_RedEnvolope_Level3;
                                break;

                        }
                        popsOut[i].SetActive(true);
                        popsOut[i].transform.parent.parent.GetComponent<TweenScale>().ResetToBeginning();
                        popsOut[i].transform.parent.parent.GetComponent<TweenScale>().PlayForward();

                        popsOut[i].transform.GetComponent<Path_tween>().startCustomPath(curPath);
                    }
                    break;
            }
            yield return new WaitForSeconds(1.0f);
            btn_DrawRedEnvolope.SetActive(true);
        }


    }

    /// <summary>
    /// Stopping coroutines first keeps pending waits from acting on the panel once it is hidden.
    /// </summary>
    public void onClose()
    {
        StopAllCoroutines();
        UIManager.self.ShowPanel(UIManager.self.RedEnvolopePanel, false);
        UIManager.self.ShowPanel(UIManager.self.RoleUI, true);
    }

    /// <summary>
    /// Cost "2_n" or "3_n" picks one of two sprites and shows "x n". Any other type leaves the
    /// sprite name and the label empty.
    /// </summary>
    private void setRedenvolopePrice(string opencost)
    {
        string[] str1 = opencost.Split('_');
        string costNum = "";
        string spr1 = "";
        if (str1[0] == "2")
        {
            costNum = "x " + str1[1];
            spr1 = "201406191623";
        }
        else if (str1[0] == "3")
        {
            costNum = "x " + str1[1];
            spr1 = "201406191621";
        }
        sprite_cost.transform.GetComponent<UISprite>().spriteName = spr1;
        label_cost.transform.GetComponent<UILabel>().text = costNum;
        label_cost.SetActive(true);
        sprite_cost.SetActive(true);
    }

    /// <summary>
    /// Free and true when today's activity has not been taken. Otherwise it parses "type_amount"
    /// and deducts the amount when the player has enough coins (type 2) or diamonds (type 3). If
    /// not, it shows the top-up dialog and returns false, and any other type also returns false.
    /// </summary>
    public bool isCanOpenRedEnvolope(string openCost)
    {
        if (!DateManager.Instance.isTodayActivityTaken(RoleUI.self.redEnvelopeActivity))
        {
            return true;
        }
        else
        {
            string[] str = openCost.Split('_');
            int money = int.Parse(str[1]);

            if (str[0] == "2")
            { // 2 金币
                if (PlayerData.Coin >= money)
                {
                    PlayerData.self.AddCoin(-money);

                    return true;
                }
                else
                {
                    UIManager.self.lackCoinDiamond.Show(PaymentManagerDemo.instance.paymentSdk.PayTip(26), 26, new CallBack_Void_S(PaymentManagerDemo.instance.DoPaymentAtConfirm), BuyType.None, 1);
                }
            }
            else if (str[0] == "3")
            { // 3 钻石
                if (PlayerData.diamond >= money)
                {
                    PlayerData.self.AddDiamond(-money);

                    return true;
                }
                else
                {
                    UIManager.self.lackCoinDiamond.Show(PaymentManagerDemo.instance.paymentSdk.PayTip(15), 15, new CallBack_Void_S(PaymentManagerDemo.instance.DoPaymentAtConfirm), BuyType.None, 1);
                }
            }
            return false;
        }
    }

    /// <summary>
    /// Finds the percent for curLevel in "level_percent" pairs and returns 0 when no pair matches;
    /// if a level appears twice, the last pair wins.
    /// </summary>
    public int getLuckyBagDrawRate(string luckbag_rate, int curLevel)
    {
        int luckybag_rate = 0;
        string dt = luckbag_rate;

        string[] pairs = dt.Split(',');


        for (int i = 0; i < pairs.Length; i++)
        {
            string[] temp1 = pairs[i].Split('_');
            string typeId = temp1[0];
            if (typeId == curLevel.ToString())
            {
                luckybag_rate = int.Parse(temp1[1]);
            }
        }
        return luckybag_rate;
    }

    /// <summary>
    /// Charges or uses the free open, and marks today's free open as taken so later opens cost. It
    /// adds 1, 2 or 3 points by level, saves the points and the daily count, rolls the result and
    /// plays the opening. On failure to pay, the open button stays visible.
    /// </summary>
    public void btn_OpenRedEnvolopeFun()
    {

        if (isCanOpenRedEnvolope(curCost))
        {

            DateManager.Instance.setTodayActivityTaken(RoleUI.self.redEnvelopeActivity);

            StartCoroutine(openExtraTween());
            switch (level)
            {
                case 1:
                    label_cost.GetComponent<UILabel>().text = "+" + 1;
                    curPoint++;
                    break;
                case 2:
                    curPoint += 2;
                    label_cost.GetComponent<UILabel>().text = "+" + 2;
                    break;
                case 3:
                    label_cost.GetComponent<UILabel>().text = "+" + 3;
                    curPoint += 3;
                    break;
            }

            todayOpenTimes++;

            PlayerPrefs.SetInt(StrToday + "EnterTimes", todayOpenTimes);

            label_cost.SetActive(false);
            sprite_cost.SetActive(false);
            FreePrice.SetActive(false);

            PlayerPrefs.SetInt("redEnvolopePoint", curPoint);

            fingerGuide.transform.GetComponent<UISpriteAnimation>().enabled = false;
            fingerGuide.SetActive(false);
            btn_OpenRedEnvolope.SetActive(false);

            getOpenType();
            StartCoroutine(openRedEnvolop(curType));
        }
        else
        {
            btn_OpenRedEnvolope.SetActive(true);
        }

    }

    /// <summary>
    /// Opening the bag resets the success count and builds the rewards at once; no fail roll or
    /// critical is applied.
    /// </summary>
    public void btn_OpenLuckyBagFun()
    {
        fingerGuide.transform.GetComponent<UISpriteAnimation>().enabled = false;
        fingerGuide.SetActive(false);

        openRedEnvelopeSuccessCounts = 0;
        btn_OpenLuckyBag.SetActive(false);
        buildProps(prop_Str);
        addToPropContainer();
        StartCoroutine(luckyBagParticle());
    }

    /// <summary>
    /// Plays the grow effect and waits for its duration, then hides the bag and plays the flash.
    /// After the flash plus 0.8 seconds it shows a random role with its price and six reward slots
    /// at their origin, then offers draw and return.
    /// </summary>
    IEnumerator luckyBagParticle()
    {
        particleGrow.Stop();
        particleGrow.Play();
        tpLuckyBag.duration = 0.1f;
        particleGrow.gameObject.GetComponent<TweenPosition>().ResetToBeginning();
        particleGrow.gameObject.GetComponent<TweenPosition>().PlayForward();
        float destroyDuration = particleGrow.duration;
        yield return new WaitForSeconds(destroyDuration);
        //消失背景
        closeTitles();
        LuckyBag.SetActive(false);
        particleFlash.Stop();
        particleFlash.Play();
        float particleFlashDuration = particleFlash.duration;
        yield return new WaitForSeconds(particleFlashDuration);
        yield return new WaitForSeconds(0.8f);
        CreateRandomRole();
        setRoleModel();
        setLuckyBagPrice();
        diZuoObj.SetActive(true);
        for (int i = 0; i < 6; i++)
        {
            popsOut[i].transform.localPosition = Vector3.zero;
            popsOut[i].SetActive(true);
        }

        btn_DrawLuckyBag.SetActive(true);
        luckybag_retrunBtn.SetActive(true);
    }

    public void btn_CloseLuckBagFun()//关闭福袋 恢复初始状态
    {
        openRedEnvelopeSuccessCounts = 0;
        initState();
    }

    public void btnDraw()
    {
        for (int i = 0; i < popsIn.Length; i++)
        {
            popsIn[i].SetActive(false);
        }
    }

    /// <summary>
    /// Starts from the first three LuckBagRole values and drops each one whose role (4, 8 or 9) is
    /// already unlocked. It picks one of the rest at random and leaves 结束 when none remain.
    /// </summary>
    private void CreateRandomRole()
    {
        curLuckyBagRole = LuckBagRole.结束;
        List<LuckBagRole> temp = new List<LuckBagRole>();
        if (temp.Count > 0)
        {
            Debug.LogError("temp is not init null");
        }
        for (int i = 0; i < 3; i++)
        {
            temp.Add((LuckBagRole)i);
        }
        if (RoleManager.self.IsRoleUnlock(4))
        {
            temp.Remove(LuckBagRole.功夫熊大);
        }
        if (RoleManager.self.IsRoleUnlock(8))
        {
            temp.Remove(LuckBagRole.光头强);
        }
        if (RoleManager.self.IsRoleUnlock(9))
        {
            temp.Remove(LuckBagRole.动感熊大);
        }
        bool isFind = false;
        if (temp.Count > 0)
        {
            if (!isFind)
            {
                int rd = UnityEngine.Random.Range(0, temp.Count);
                curLuckyBagRole = temp[rd];
                isFind = true;
            }

        }
    }

    /// <summary>
    /// Escape closes the panel only while the close button is visible.
    /// </summary>
    void Update()
    {

        if (btn_Esc() && close_btn.activeInHierarchy)
        {
            onClose();
        }
    }


    /// <summary>
    /// Returns true on the frame Escape goes down; both platform branches test the same key.
    /// </summary>
    public bool btn_Esc()
    {
        bool flag = false;
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsPlayer)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                flag = true;
            }
            else
            {
                flag = false;
            }
        }
        else
        {

            if (Input.GetKeyDown(KeyCode.Escape))
            {
                flag = true;
            }
            else
            {
                flag = false;
            }
        }
        return flag;
    }
}
