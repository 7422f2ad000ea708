/*
 * Runs a timed chest-clicking reward panel. Each opening resets the timer, counters and slots,
 * then plays the entry tween, and Update counts leftTime down and drives the fill sprite. Each
 * click before timeout rolls a reward type from the first config entry and spawns a prefab that
 * flies along a random path. It adds the roll to a per-type running total shown in the slots and
 * reward list. Once clicks reach a random 80–100% share of clickCountLimit, one payment request is
 * started. Config is read in Awake, and btnClick indexes clickRewardConfig[0], so an empty list
 * throws.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using XmlConfig;

public class ClickDemoUI : MonoBehaviour {
    public GameObject coinPrefix;
    public GameObject coinCount;
    public GameObject chests;

    public TweenAlpha ta_fillAmountContentFlash;

    /// <summary>
    /// Points at the most recently awoken instance.
    /// </summary>
    public static ClickDemoUI self;

    public float limitTime;     // 限时时间
    /// <summary>
    /// Counted down in Update, clamped at 0, and divided by limitTime for the fill bar.
    /// </summary>
    private float leftTime;      // 剩余时间

    private int clickCount;      // 点击计数
    public  int clickCountLimit; // 点击限制

    public UISprite fillAmount_Sprite;
    private bool isTimeOut;         // 时间超时判定
    private bool isClickSuccess;    // 点击成功判定

    private bool canGetClickReward; // 领取点击奖励

    public GameObject[] path_ObjsInspect;
    /// <summary>
    /// Static copy of path_ObjsInspect made in Awake; ranSelectOnePath reads this copy.
    /// </summary>
    public static GameObject[] path_Objs;  // 移动路线

    /// <summary>
    /// Looked up by addToContainer when a new slot is claimed; only these five types have keys.
    /// </summary>
    public Dictionary<ClickRewardType, string> spriteName = new Dictionary<ClickRewardType, string>() {
        { ClickRewardType.Coin , "201406191623" },
        { ClickRewardType.Prop1  , "201406191633" },
        { ClickRewardType.Prop2  , "201406191634" },
        { ClickRewardType.Prop3  , "pingguo" },
        { ClickRewardType.Prop4  , "201406191639" }
    };

    /// <summary>
    /// Drawn once per opening in [0.8, 1]; with clickCountLimit 50 and ranFloat 0.9, the 45th click
    /// triggers the charge.
    /// </summary>
    private float ranFloat; // 限制次数缩放系数

    /// <summary>
    /// Set right after the payment request, whatever its result, so each opening requests payment
    /// at most once.
    /// </summary>
    [HideInInspector]
    public bool isTakeClickCharge = false; // 是否已计费 没到时间就点完满了就计费，否则时间没到不计费

    [HideInInspector]
    public List<ClickDemoRewardItem> clickRewardConfig = new List<ClickDemoRewardItem>();      // 配置文件中的奖励属性
    [HideInInspector]
    public List<GameObject> objs = new List<GameObject>();     // 存储道具面板产生的对象

    public GameObject coinPrefab; // 金币预设
    public GameObject prop1Prefab; // 多火球预设
    public GameObject prop2Prefab; // 加速预设
    public GameObject prop3Prefab; // 无敌预设
    public GameObject prop4Prefab; // 超级瞄准预设

    /// <summary>
    /// Holds one entry per reward type, carrying that type's running total rather than the last
    /// increment.
    /// </summary>
    public List<rewardItem> rewardItemList = new List<rewardItem>(); // 用于保存奖励中的道具

    /********数量*********/
    private int coinSum = 0;
    private int prop1Sum = 0;
    private int prop2Sum = 0;
    private int prop3Sum = 0;
    private int prop4Sum = 0;

    /// <summary>
    /// Slots are claimed in array order by addToContainer.
    /// </summary>
    public Containner[] my_Containner;  // 道具集合面板

    /// <summary>
    /// Awake runs before the first OnEnable, so the config is loaded before any click.
    /// </summary>
    void Awake() {
        self = this;
        loadConfig();

        path_Objs = path_ObjsInspect;
    }

    /// <summary>
    /// Resets all per-session state so each opening starts with a full timer and empty reward
    /// slots. Running totals such as coinSum are reset here as well.
    /// </summary>
    void OnEnable() {
        leftTime = limitTime;
        clickCount = 0;
        isTimeOut = false;
        isClickSuccess = false;
        canGetClickReward = true;
        coinSum = 0;
        prop1Sum = 0;
        prop2Sum = 0;
        prop3Sum = 0;
        prop4Sum = 0;

        rewardItemList.Clear();
        objs.Clear();

        coinCount.transform.GetComponent<UILabel>().text = "";
        // Marking every slot None lets addToContainer treat them all as free again.
        for (int i = 0; i < my_Containner.Length; i++) {
            my_Containner[i].clickRewardType = ClickRewardType.None;
            my_Containner[i].setPic("");
            my_Containner[i].uiLable.text = "";
        }       

        ranFloat = UnityEngine.Random.Range(0.8f, 1);
        isTakeClickCharge = false;

        // Runs as a coroutine so the timer-bar flash can wait for the chest slide.
        StartCoroutine(enterTween());
    }

    void Update() {
        if (leftTime > 0) {
            leftTime -= Time.deltaTime;
        } else {
            leftTime = 0;
            // Once timed out, btnClick no longer spawns rewards and getIsClickSuccess returns
            // false.
            isTimeOut = true;
        }
        setTimer(leftTime, limitTime);
        // Latches true and is cleared only in OnEnable.
        if (getIsClickSuccess()) {
            isClickSuccess = true;
        }

        for (int i = 0; i < objs.Count; i++) {
            if (objs[i] == null) {
                objs.RemoveAt(i);
            }
        }
    }

    /// <summary>
    /// 设置倒计时
    /// </summary>
    /// <param name="leftTime">剩余时间</param>
    /// <param name="maxTime">总时间</param>
    private void setTimer(float leftTime, float maxTime) {
        // Lerp from 0 to 1 returns the clamped ratio itself, so 3 of 10 seconds left gives a fill
        // of 0.3.
        fillAmount_Sprite.fillAmount = Mathf.Lerp(0.0f, 1F, (leftTime / maxTime));
    }

    /// <summary>
    /// 时间计数
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    private IEnumerator my_timer(float time) {
        // Counts down its own parameter once per second; no field changes.
        while (time > 0) {
            yield return new WaitForSeconds(1);
            time--;
        }
        time = 0;
    }

    /// <summary>
    /// Steps run in order: count the click, maybe charge, clear the reward flag after success, then
    /// spawn a reward only if time remains.
    /// </summary>
    public void btnClick() {
        clickCount += 1;

        // 点击次数达到随机比例就计费
        if ((float)clickCount / (float)clickCountLimit >= ranFloat)
        {
            if (isTakeClickCharge == false)
            {
                // Starts the SDK payment and hands it the demo payment manager's result callback.
                PaymentManagerDemo.instance.paymentSdk.startPayment(37, PaymentManagerDemo.instance.onPaymentResult);
                isTakeClickCharge = true;
            }
        }

        if (isClickSuccess && canGetClickReward) {
            canGetClickReward = false;
        }

        if (!isTimeOut) {
            // Resetting before PlayForward replays the chest rotation on every click, even
            // mid-tween.
            chests.transform.GetComponent<TweenRotation>().ResetToBeginning();
            chests.transform.GetComponent<TweenRotation>().PlayForward();
            buildProp(ranBuildPropType(clickRewardConfig[0]));
        }
    }

    /// <summary>
    /// 判定点击是否成功
    /// </summary>
    /// <returns></returns>
    private bool getIsClickSuccess() {
        // Success needs strictly more clicks than the limit: with a limit of 30, the 31st click
        // counts.
        if (!isTimeOut) {
            if (clickCount > clickCountLimit) {
                return true;
            } else {
                return false;
            }
        } else {
            return false;
        }
    }

    /// <summary>
    /// 出现动画
    /// </summary>
    /// <returns></returns>
    private IEnumerator enterTween() {
        chests.transform.GetComponent<TweenPosition>().ResetToBeginning();
        chests.transform.GetComponent<TweenPosition>().PlayForward();
        // Delays the timer-bar flash until half a second into the chest slide.
        yield return new WaitForSeconds(0.5f);
        ta_fillAmountContentFlash.ResetToBeginning();
        ta_fillAmountContentFlash.PlayForward();
    }

    /// <summary>
    /// 离开动画
    /// </summary>
    /// <returns></returns>
    private IEnumerator timeOutTween() {
       yield return new WaitForSeconds(1);
    }

    /// <summary>
    /// 道具奖励配置文件
    /// </summary>
    private void createConfigFile() {
        // Appends an entry with the default field values and writes the whole list under the name
        // loadConfig reads.
        clickRewardConfig.Add(new ClickDemoRewardItem());
        FileUtil.writeConfigToFile("ClickDemoRewardConfig", clickRewardConfig, false);
    }

    /// <summary>
    /// 加载配置文件
    /// </summary>
    private void loadConfig() {
        // Fills clickRewardConfig by ref from the same named config.
        FileUtil.loadConfig("ClickDemoRewardConfig", ref clickRewardConfig, false);
    }

    /// <summary>
    /// 随机选择一条轨迹
    /// </summary>
    /// <param name="pathObjs"></param>
    /// <returns></returns>
    private List<Transform> ranSelectOnePath(GameObject[] pathObjs) {
        List<Transform> targetPath = new List<Transform>();
        List<string> temStr = new List<string>();
        int ranValue = UnityEngine.Random.Range(0, pathObjs.Length);
        // Shifts the chosen path root by a random offset of -20 to 18 on each axis; integer Range
        // excludes 10, and the shift builds up over calls.
        pathObjs[ranValue].transform.localPosition = pathObjs[ranValue].transform.localPosition +
            new Vector3(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10)) * 2;
        for (int i = 0; i < pathObjs[ranValue].transform.childCount; i++) {
            targetPath.Add(pathObjs[ranValue].transform.GetChild(i));
            temStr.Add(pathObjs[ranValue].transform.GetChild(i).gameObject.name);
        }
        // Default string sort sets waypoint order by child name, so "p10" sorts before "p2".
        temStr.Sort();
        targetPath.Clear();
        for (int i = 0; i < temStr.Count; i++) {
            // Each sorted name is looked up again with FindChild; children that share a name
            // resolve to the same transform.
            targetPath.Add(pathObjs[ranValue].transform.FindChild(temStr[i]));
        }
        return targetPath;
    }

    /// <summary>
    /// 产生道具类型
    /// </summary>
    /// <returns></returns>
    private ClickRewardType ranBuildPropType(ClickDemoRewardItem config) {
        // With default rates, v1 = 15 gives Coin; v1 = 50 with v_type = 45 fails the 20 and 40
        // thresholds and passes 60, giving Prop3.
        ClickRewardType type = ClickRewardType.None;
        int v1 = UnityEngine.Random.Range(0, 100);
        if (v1 < config.coinRate) {
            type = ClickRewardType.Coin;
        } else {
            int v_type = UnityEngine.Random.Range(0, 100);
            if (v_type < config.prop1Rate) {
                type = ClickRewardType.Prop1;
            } else if (v_type < config.prop1Rate + config.prop2Rate) {
                type = ClickRewardType.Prop2;
            } else if (v_type < config.prop1Rate + config.prop2Rate + config.prop3Rate) {
                type = ClickRewardType.Prop3;
            } else if (v_type < config.prop1Rate + config.prop2Rate + config.prop3Rate + config.prop4Rate) {
                type = ClickRewardType.Prop4;
            }
        }
        return type;
    }

    /// <summary>
    /// 生成预设物体
    /// </summary>
    /// <param name="objPrefab"></param>
    /// <returns></returns>
    public GameObject CreateGameObject(GameObject objPrefab)
    {
        // The clone has no parent; buildProp re-parents it.
        return UnityEngine.Object.Instantiate(objPrefab) as GameObject;
    }

    /// <summary>
    /// 生成奖励道具 type表示类型  PropContainerItemType
    /// </summary>
    /// <param name="type"></param>
    private void buildProp(ClickRewardType type) {
        int count = 0;      // 生成个数
        int sum = 0;        // 生成总数
        switch (type)
        {
            case ClickRewardType.Coin:
                objs.Add(CreateGameObject(coinPrefab));
                // The count is 1 to max-1; the label shows this click's count, while sum carries
                // the running total for slots and the reward list.
                count = UnityEngine.Random.Range(1, clickRewardConfig[0].maxCoinCount);
                coinSum += count;
                sum = coinSum;
                objs[objs.Count - 1].transform.GetComponentInChildren<UILabel>().text = "x" + count.ToString();
                break;
            case ClickRewardType.Prop1:
                objs.Add(CreateGameObject(prop1Prefab));
                count = UnityEngine.Random.Range(1, clickRewardConfig[0].maxProp1Count);
                prop1Sum += count;
                sum = prop1Sum;
                objs[objs.Count - 1].transform.GetComponentInChildren<UILabel>().text = "x" + count.ToString();
                break;
            case ClickRewardType.Prop2:
                objs.Add(CreateGameObject(prop2Prefab));
                count = UnityEngine.Random.Range(1, clickRewardConfig[0].maxProp2Count);
                prop2Sum += count;
                sum = prop2Sum;
                objs[objs.Count - 1].transform.GetComponentInChildren<UILabel>().text = "x" + count.ToString();
                break;
            case ClickRewardType.Prop3: 
                objs.Add(CreateGameObject(prop3Prefab));
                count = UnityEngine.Random.Range(1, clickRewardConfig[0].maxProp3Count);
                prop3Sum += count;
                sum = prop3Sum;
                objs[objs.Count - 1].transform.GetComponentInChildren<UILabel>().text = "x" + count.ToString();
                break;
            case ClickRewardType.Prop4:
                objs.Add(CreateGameObject(prop4Prefab));
                count = UnityEngine.Random.Range(1, clickRewardConfig[0].maxProp4Count);
                prop4Sum += count;
                sum = prop4Sum;
                objs[objs.Count - 1].transform.GetComponentInChildren<UILabel>().text = "x" + count.ToString();
                break;
        }

        // Coins skip the slot panel and update coinCount instead.
        if (type != ClickRewardType.Coin) {
            addToContainer(type, sum);
        }

        if (type == ClickRewardType.Coin) {
            // Setting parent keeps the world transform, so position and scale are reset to start
            // the flight at the panel origin at unit size.
            objs[objs.Count - 1].transform.parent = this.transform;
            objs[objs.Count - 1].transform.localPosition = Vector3.zero;
            objs[objs.Count - 1].transform.localScale = Vector3.one;
            coinCount.transform.GetComponent<UILabel>().text = "x" + sum;
            // Coins pass true to StartCustomPathWithFun, props pass false.
            objs[objs.Count - 1].transform.GetComponent<Path_tween>().StartCustomPathWithFun(ranSelectOnePath(path_Objs).ToArray(), true);
        } else {
            objs[objs.Count - 1].transform.parent = this.transform;
            objs[objs.Count - 1].transform.localPosition = Vector3.zero;
            objs[objs.Count - 1].transform.localScale = Vector3.one;
            objs[objs.Count - 1].transform.GetComponent<Path_tween>().StartCustomPathWithFun(ranSelectOnePath(path_Objs).ToArray(), false);
        }

        // Runs for every type, so the reward list follows the same totals as the labels.
        addToRewardItem(type, sum);
    }

    /// <summary>
    /// 把感应到的道具添加到奖励列表中
    /// </summary>
    /// <param name="type"></param>
    /// <param name="sum"></param>
    private void addToRewardItem(ClickRewardType type, int sum) {
        rewardItem rew = new rewardItem();
        rew.rewardType = type;
        rew.num = sum;
        // The first branch fills an empty list; otherwise the matching entry's total is
        // overwritten, or a new entry is appended.
        if (rewardItemList.Count == 0) {
            rewardItemList.Add(rew);
        } else {
            bool canAdd = false;
            for (int i = 0; i < rewardItemList.Count; i++) {
                if (type == rewardItemList[i].rewardType) {
                    rewardItemList[i].num = sum;
                    canAdd = true;
                    break;
                }
            }
            if (!canAdd) {
                rewardItemList.Add(rew);
                canAdd = true;
            }
        }
    }

    /// <summary>
    /// 把奖励的道具添加到道具集合面板
    /// </summary>
    /// <param name="type"></param>
    private void addToContainer(ClickRewardType type, int count) {
        bool canAdd = false;
        // First pass updates a slot already showing this type, so a type never takes two slots.
        for (int i = 0; i < my_Containner.Length; i++) {
            if (type == my_Containner[i].clickRewardType && my_Containner[i].clickRewardType != ClickRewardType.None) {
                my_Containner[i].setText(count);
                canAdd = true;
                break;
            }
        }

        if (!canAdd) {
            // Second pass claims the first free slot; if every slot holds another type, the reward
            // gets no slot.
            for (int i = 0; i < my_Containner.Length; i++) {
                if (my_Containner[i].clickRewardType == ClickRewardType.None) {
                    my_Containner[i].clickRewardType = type;
                    my_Containner[i].setPic(spriteName[type]);
                    my_Containner[i].setText(count);
                    canAdd = true;
                    break;
                }
            }
        }
    }

    public void openPanel()
    {
        // Activating the object fires OnEnable, which resets the session.
        gameObject.SetActive(true);
    }
}
