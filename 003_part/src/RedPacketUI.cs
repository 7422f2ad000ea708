/*
 * Runs a red-packet screen and a role-lottery loader. On Awake the panel loads two config tables
 * and splits the packet rows into guide steps and regular levels. Each round shows two priced
 * choices, charges coins or diamonds (or offers a top-up when the balance is short), then draws
 * weighted random rewards, grants them, lays their icons out and advances to the next packet.
 * Guide progress lives in PlayerPrefs, so it survives restarts, while the regular level starts
 * again at 0 each time the panel is enabled. The role-lottery part keeps data rows, a scrolling
 * item that wraps upward, and a lazily created singleton that loads an atlas and config from
 * Resources in the editor or from a versioned cached asset bundle elsewhere.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BearCommon;
using UnityEngine;

public class RedPacketUI : MonoBehaviour
{
    /// <summary>
    /// PlayerPrefs key for the guided flag, stored as 1 or 0; the key is fixed, so the flag is
    /// shared by everything using these prefs on the device.
    /// </summary>
    private string RedPacketGuide = "Is_Red_Packet_Guided_";
    private string RedPacketGuideStep = "Red_Packet_Guided_Step";

    /// <summary>
    /// Becomes true on the first OnEnable and is never set back to false in this class.
    /// </summary>
    public bool IsRedPacketGuided
    {
        get { return PlayerPrefs.GetInt(RedPacketGuide, 0) == 1; }
        set { PlayerPrefs.SetInt(RedPacketGuide, value ? 1 : 0); }
    }

    /// <summary>
    /// Used as a lv key into guideItems, so guide rows must carry lv values 0 to guideItems.Count -
    /// 1; a stored value equal to guideItems.Count means the guide is finished and configs is used
    /// instead.
    /// </summary>
    public int redPacketGuidedStep
    {
        get { return PlayerPrefs.GetInt(RedPacketGuideStep, 0); }
        set { PlayerPrefs.SetInt(RedPacketGuideStep, value); }
    }

    public static RedPacketUI instance;

    /// <summary>
    /// Only rows with a nonzero isGuide, keyed by lv; a duplicate lv makes Add throw.
    /// </summary>
    private Dictionary<int, RedPacketItem> guideItems;
    /// <summary>
    /// The packet row currently on screen; OnEnable and CloseResult replace it, and SetInitUI,
    /// OpenLogic, UpdateUI and OnReceive all read it.
    /// </summary>
    public RedPacketItem myItem = new RedPacketItem();
    /// <summary>
    /// Key into configs; OnEnable resets it to 0 and CloseResult raises it by 1 up to RedLevelMax,
    /// so regular lv values must be contiguous from 0.
    /// </summary>
    public int RedLevel = 0;
    public int RedLevelMax = 0;

    /// <summary>
    /// Set by the button handlers and read again by OpenLogic after payment, so the side chosen for
    /// paying is also the side whose reward pool is drawn.
    /// </summary>
    public bool isClickLeft = false;


    public GameObject Btn_Close;
    public GameObject Btn_Receive;
    public BtnConmmon[] btnPrices;
    public List<GameObject> showDoubleReward;
    public GameObject showDoubleRewardAnimation;

    /// <summary>
    /// Parsed from the chosen cost string in ChooseToPay; if that string has fewer than two parts,
    /// the previous values stay.
    /// </summary>
    public AwardType payType;
    public int payNum;

    /// <summary>
    /// Keeps one shoe instance per id, so a shoe that is drawn again reuses its object instead of
    /// generating another.
    /// </summary>
    public Dictionary<int, GameObject> ShoesPool = new Dictionary<int, GameObject>();
    public List<int> allItems;
    public float itemRadius;
    public Transform myTrans2D;
    public GameObject myPrefab;

    public Transform myTrans3D;
    public List<GameObject> myCharacter;
    public Transform myTransShoes;
    public GameObject PaySuccessLight;
    public List<GameObject> StepsUI;
    public BtnConmmon BtnReceive;
    public Animation myAni;

    public GameObject[] myAniRedPacket;

    public AnimationClip[] allAni;
    //0:红包晃动,1:打开,2:上次开红包残留的纸片，3：猴子出来领取奖励
    private bool isMonkeyOut = false;


    /// <summary>
    /// configs and rewardCfg are created with the fields and not cleared here, so this must run
    /// only once per instance, which Awake does; a duplicate lv or reward id throws on Add.
    /// </summary>
    private void LoadCfg()
    {
        List<RedPacketItem> list = new List<RedPacketItem>();
        guideItems = new Dictionary<int, RedPacketItem>();
        FileUtil.loadConfig(CfgName1, ref list, null, false);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].isGuide != 0)
            {
                guideItems.Add(list[i].lv, list[i]);
                continue;
            }
            // Only non-guide rows count, and the value starts at 0; with regular levels 0 to 5 it
            // ends as 5.
            if (RedLevelMax < list[i].lv)
                RedLevelMax = list[i].lv;

            configs.Add(list[i].lv, list[i]);
        }

        List<RedPacketRewardItem> list1 = new List<RedPacketRewardItem>();
        FileUtil.loadConfig(CfgName2, ref list1, null, false);
        for (int i = 0; i < list1.Count; i++)
        {
            rewardCfg.Add(list1[i].id, list1[i]);
        }
    }

    private string CfgName1 = "RedPacketConfig";
    private string CfgName2 = "RedPacketRewardConfig";

    private Dictionary<int, RedPacketItem> configs = new Dictionary<int, RedPacketItem>();
    private Dictionary<int, RedPacketRewardItem> rewardCfg = new Dictionary<int, RedPacketRewardItem>();

    /// <summary>
    /// Sets instance and loads the tables before OnEnable, which Unity calls after Awake on the
    /// same object, needs configs and guideItems.
    /// </summary>
    void Awake()
    {
        instance = this;
        LoadCfg();
    }

    private string awardInfo = "";

    void Start()
    {
    }


    private void Update()
    {
    }


    /// <summary>
    /// Each open starts with no pending award text and at level 0. The first open ever marks the
    /// guide as seen and shows the guide row at the saved step, 0 at first. Every later open forces
    /// the step to guideItems.Count, skipping any guide rows left, and shows configs[0]. Example
    /// with 3 guide rows: the first open shows guide row 0; the next open sets the step to 3 and
    /// shows regular level 0.
    /// </summary>
    void OnEnable()
    {
        awardInfo = "";
        RedLevel = 0;
        if (IsRedPacketGuided)
        {
            redPacketGuidedStep = guideItems.Count;
            myItem = configs[RedLevel];
        }
        else
        {
            IsRedPacketGuided = true;
            myItem = guideItems[redPacketGuidedStep];
        }

        isMonkeyOut = false;
        BackToNormal();
    }

    /// <summary>
    /// Each cost string has the form type_count; type 2 or 3 selects one of two sprites as named,
    /// any other type keeps the current sprite, and the count is shown with an x prefix. For
    /// example "2_50" shows the type-2 sprite and "x50". A cost without an underscore throws at
    /// temp[1].
    /// </summary>
    void SetInitUI()
    {
        string[] temp = new string[2];

        temp = myItem.costLeft.Split('_');
        if (int.Parse(temp[0]) == 2)
        {
            btnPrices[0].btnPayType.spriteName = "201406191623";
        }
        else if (int.Parse(temp[0]) == 3)
        {
            btnPrices[0].btnPayType.spriteName = "201406191621";
        }
        btnPrices[0].btnPayNum.text = "x" + temp[1];
        btnPrices[0].btnLabel.text = myItem.showValueLeft;


        temp = myItem.costRight.Split('_');
        if (int.Parse(temp[0]) == 2)
        {
            btnPrices[1].btnPayType.spriteName = "201406191623";
        }
        else if (int.Parse(temp[0]) == 3)
        {
            btnPrices[1].btnPayType.spriteName = "201406191621";
        }
        btnPrices[1].btnPayNum.text = "x" + temp[1];
        btnPrices[1].btnLabel.text = myItem.showValueRight;

        // Pixel-perfect first gives the sprite its native size; switching to width-based aspect
        // and setting width 70 then scales it to 70 wide while keeping its proportions.
        btnPrices[0].btnPayType.keepAspectRatio = UIWidget.AspectRatioSource.Free;
        btnPrices[0].btnPayType.MakePixelPerfect();
        btnPrices[0].btnPayType.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
        btnPrices[0].btnPayType.width = 70;

        btnPrices[1].btnPayType.keepAspectRatio = UIWidget.AspectRatioSource.Free;
        btnPrices[1].btnPayType.MakePixelPerfect();
        btnPrices[1].btnPayType.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnWidth;
        btnPrices[1].btnPayType.width = 70;


        // doubleRandom works as a percentage: Range(0, 100) on ints gives 0 to 99, so 30 shows the
        // badges 30% of the time, 0 never and 100 always. This roll is separate from the one in
        // OpenLogic.
        int randValue = UnityEngine.Random.Range(0, 100);
        if (randValue < myItem.doubleRandom)
        {
            for (int i = 0; i < showDoubleReward.Count; i++)
            {
                showDoubleReward[i].SetActive(true);
            }
        }
        else
        {
            for (int i = 0; i < showDoubleReward.Count; i++)
            {
                showDoubleReward[i].SetActive(false);
            }
        }

    }

    public void OnClose()
    {
        UIManager.self.ShowPanel(UIManager.self.RedPacketUI, false);
    }

    //关闭战利品弹窗
    public void OnCloseResult()
    {
        CloseResult();
    }

    public void PaySuccessCallBack()
    {
        StartCoroutine(SuccessShow());
    }

    /// <summary>
    /// Hides the close and receive buttons for one second while the success light shows, then
    /// restores them and advances through CloseResult.
    /// </summary>
    IEnumerator SuccessShow()
    {
        Btn_Close.SetActive(false);
        Btn_Receive.SetActive(false);
        PaySuccessLight.SetActive(true);
        yield return new WaitForSeconds(1);
        Btn_Close.SetActive(true);
        Btn_Receive.SetActive(true);
        PaySuccessLight.SetActive(false);
        CloseResult();
    }

    /// <summary>
    /// Three cases. Inside the guide, step to the next guide row. On the last guide row, mark the
    /// guide done (step = Count) and switch to configs[RedLevel]. After the guide, raise RedLevel
    /// until it reaches RedLevelMax and stay there. With 3 guide rows: step 1 becomes 2; step 2
    /// becomes 3 and shows configs[0]; at step 3 with RedLevel 5 and max 5 it stays at 5. With no
    /// guide rows Count - 1 is -1, so step 0 takes the last branch.
    /// </summary>
    public void CloseResult()
    {
        if (redPacketGuidedStep < guideItems.Count - 1)
        {
            redPacketGuidedStep++;
            myItem = guideItems[redPacketGuidedStep];
        }
        else if (redPacketGuidedStep == guideItems.Count - 1)
        {
            redPacketGuidedStep = guideItems.Count;
            myItem = configs[RedLevel];
        }
        else
        {
            if (RedLevel < RedLevelMax)
            {
                RedLevel++;
            }
            myItem = configs[RedLevel];
        }

        BackToNormal();
    }

    //点左侧的条件
    public void OnButtonLeft()
    {
        isClickLeft = true;
        ChooseToPay();
    }

    //点右侧的条件
    public void OnButtonRight()
    {
        isClickLeft = false;
        ChooseToPay();
    }

    /// <summary>
    /// Caps openings at 20 per day. The counter key is the shared prefix plus today's short date
    /// string, which follows the device culture. The counter is increased before DealPay, so
    /// attempts that end without paying still count toward the 20.
    /// </summary>
    void ChooseToPay()
    {
        int num = PlayerPrefs.GetInt(PlayerData.PlayerPrefs_RedPacket + DateTime.Now.ToShortDateString(), 0);
        if (num >= 20)
        {
            UIManager.self.showAlertTip("今日开启次数已达上限！", 3.3f);
            return;
        }

        num++;
        PlayerPrefs.SetInt(PlayerData.PlayerPrefs_RedPacket + DateTime.Now.ToShortDateString(), num);

        PaymentManagerDemo.instance.chargeUI = UITag.RedenvelopUITag;

        string curTempStr = "";
        if (isClickLeft)
        {
            curTempStr = myItem.costLeft;
        }
        else
        {
            curTempStr = myItem.costRight;
        }
        // The cost has the form type_count; the type number is cast straight to AwardType.
        string[] temp = curTempStr.Split('_');
        if (temp.Length >= 2)
        {
            payType = (AwardType) int.Parse(temp[0]);
            payNum = int.Parse(temp[1]);
        }
        DealPay();
    }


    public void OnOpen()
    {
        OpenLogic();
    }


    /// <summary>
    /// Only COIN and DIAMOND are charged; any other type leaves canPay false and goes to the top-up
    /// prompt. A successful charge moves from the choice step (StepsUI[0]) to the next step
    /// (StepsUI[1]).
    /// </summary>
    private void DealPay()
    {
        int type = 0;
        bool canPay = false;
        switch (payType)
        {
            case AwardType.COIN:
                type = 2;
                canPay = PaymentManagerDemo.instance.costCoin(payNum);
                break;
            case AwardType.DIAMOND:
                type = 1;
                canPay = PaymentManagerDemo.instance.costDiamond(payNum);
                break;
            default:
                break;
        }

        if (canPay)
        {
            StepsUI[0].SetActive(false);
            StepsUI[1].SetActive(true);
        }
        else
        {
            // The tip id is 32 for coin and 17 for every other type, and the type passed along is
            // 2 for coin, 1 for diamond and 0 otherwise; the prompt calls DoPaymentAtConfirm with
            // a charge id as a string.
            int id = 0;
            if (payType == AwardType.COIN)
            {
                id = 32;
            }
            else
            {
                id = 17;
            }
            UIManager.self.lackCoinDiamond.Show(PaymentManagerDemo.instance.paymentSdk.PayTip(id), id, DoPaymentAtConfirm, BuyType.None, type);
        }
    }

    /// <summary>
    /// The id string must be numeric, or int.Parse throws before any payment starts.
    /// </summary>
    public void DoPaymentAtConfirm(string id)
    {
        int chargeid = int.Parse(id);
        PaymentManagerDemo.instance.paymentSdk.startPayment(chargeid,
            new PaymentSDK.CallBackFunc(OnPayResult));
    }

    /// <summary>
    /// The payment manager handles the result first; on result 1 DealPay runs again and charges the
    /// topped-up balance, and any other result leaves the panel on the choice step.
    /// </summary>
    public void OnPayResult(int result)
    {
        PaymentManagerDemo.instance.onPaymentResult(result);
        if (result == 1)
        {
            DealPay();
        }
    }

    /// <summary>
    /// pushId has the form type_id. For type 4, a locked role starts an equipment purchase for 600
    /// + id and returns without advancing; an unlocked role just advances. For type 15 the shoe is
    /// unlocked and its name is added to awardInfo, which BackToNormal then shows before advancing.
    /// Other types do nothing. An empty pushId resets the view on the same packet.
    /// </summary>
    public void OnReceive()
    {
        if (!string.IsNullOrEmpty(myItem.pushId))
        {
            string[] temp = myItem.pushId.Split('_');
            int id = int.Parse(temp[1]);

            switch (temp[0])
            {
                case "4":
                    if (!RoleManager.self.IsRoleUnlock(int.Parse(temp[1])))
                    {
                        PaymentManagerDemo.instance.onPayEquips(600 + id, false);
                        return;
                    }
                    CloseResult();
                    break;
                case "15":
                    PlayerData.self.SetShoesUnlock(id);
                    awardInfo += WordConfig.getAwardName(myItem.pushId, "\n");
                    CloseResult();
                    break;
            }
        }
        else
        {
            BackToNormal();
        }
    }


    /// <summary>
    /// Rewards are granted here, when the packet opens, not when OnReceive runs. The pool and draw
    /// count come from the side chosen for paying.
    /// </summary>
    public void OpenLogic()
    {
        ShowOpenEffect();

        StepsUI[1].SetActive(false);
        StepsUI[2].SetActive(true);


        string random = "";
        int num = 0;
        if (isClickLeft)
        {
            random = myItem.randomLeft;
            num = myItem.getNumLeft;
        }
        else
        {
            random = myItem.randomRight;
            num = myItem.getNumRight;
        }

        int randValue = UnityEngine.Random.Range(0, 100);
        if (randValue < myItem.doubleRandom)
        {
            showDoubleRewardAnimation.SetActive(true);
        }
        else
        {
            showDoubleRewardAnimation.SetActive(false);
        }


        // GetItemId returns null for a malformed pool or a count it cannot fill, so the pool
        // string must be well formed before this loop uses allItems.
        allItems = myItem.GetItemId(random, num);
        awardInfo = "";
        for (int i = 0; i < allItems.Count; i++)
        {
            awardInfo += WordConfig.getAwardName(rewardCfg[allItems[i]].reward, "\n") + "\n";

            WordConfig.addUserItem(rewardCfg[allItems[i]].reward);
        }
        UpdateUI();
    }

    /// <summary>
    /// Clears the 2D icons and hides every character, then places one icon per drawn reward on the
    /// upper half circle of radius itemRadius and shows the pushId preview.
    /// </summary>
    void UpdateUI()
    {
        PlayerData.Clear(myTrans2D);
        for (int i = 0; i < myCharacter.Count; i++)
        {
            myCharacter[i].SetActive(false);
        }


        GameObject Icon;
        // Integer division happens before the float assignment: 3 items give 180 / 4 = 45, so 45,
        // 90 and 135 degrees; 6 items give 180 / 7 = 25, so 25 to 150, a little left of centre.
        float intio = 180 / (allItems.Count + 1);
        for (int i = 0; i < allItems.Count; i++)
        {
            Icon = PlayerData.Generate(myPrefab, myTrans2D);
            Icon.SetActive(true);

            float myDegree = intio * (1 + i);
            Vector3 pos = Vector3.zero;
            // Both branches give x = -cos(angle) * r and y = sin(angle) * r, so icons run left to
            // right as i grows. With r = 100: 45 degrees gives (-70.7, 70.7), 90 gives (0, 100),
            // 135 gives (70.7, 70.7).
            if (myDegree > 90)
            {
                pos = new Vector3((Mathf.Cos((Mathf.PI * (180 - myDegree)) / 180) * itemRadius), Mathf.Sin((Mathf.PI * (180 - myDegree)) / 180) * itemRadius, 0);
            }
            else
            {
                pos = new Vector3(-(Mathf.Cos((Mathf.PI * myDegree) / 180) * itemRadius), Mathf.Sin((Mathf.PI * myDegree) / 180) * itemRadius, 0);
            }

            string[] picture = WordConfig.getAwardSpriteNameAndCount("temp_" + rewardCfg[allItems[i]].reward);
            Icon.GetComponent<RedPacketInfo>().UpdateInfo(picture[0], picture[1], pos);
        }

        if (!string.IsNullOrEmpty(myItem.pushId))
        {
            if (PlatformSDKManager.instance.aldeniaSdk.UseValidateUI() || PlatformSDKManager.instance.aldeniaSdk.IsOppoChannel())
            {
                BtnReceive.btnLabel.text = "点击购买";
            }
            else
            {
                BtnReceive.btnLabel.text = "点击领取";
            }

            string[] temp = myItem.pushId.Split('_');
            
            if (temp.Length != 2)
            {
                Debug.LogError("pushId配置错误，请检查");
                return;
            }

            int id = int.Parse(temp[1]);
            switch (temp[0])
            {
                // A locked role shows the price of charge item 600 + id followed by the yuan unit,
                // or no price if no buy item exists; an unlocked role shows the receive label with
                // no price. myCharacter must have an entry at index id.
                case "4":
                    string price = "";
                    if (!RoleManager.self.IsRoleUnlock(int.Parse(temp[1])))
                    {
                        BuyItem buyItem = PaymentManagerDemo.instance.getBuyItem((ChargeItemEnum)(600 + int.Parse(temp[1])));
                        if (buyItem != null)
                        {
                            ChargeItem chargeItem = PaymentManagerDemo.instance.getChargeItem(buyItem.chargeId);
                            price = chargeItem.price + "元";
                        }
                    }
                    else
                    {
                        BtnReceive.btnLabel.text = "点击领取";
                    }
                    BtnReceive.btnPayNum.text = price;
                    GameObject myCharacterTemp = myCharacter[id];
                    myCharacterTemp.SetActive(true);
                    Animation myAni = myCharacterTemp.GetComponent<Animation>();
                    // Character 8 uses Idle9 and all others Pose2; queuing the same clip plays it
                    // once more after the first pass.
                    if (id != 8)
                    {
                        myAni.Play("Pose2");
                        myAni.PlayQueued("Pose2");
                    }
                    else
                    {
                        myAni.Play("Idle9");
                        myAni.PlayQueued("Idle9");
                    }

                    // The character's shoe child is hidden if present, so only the character shows
                    // in this preview.
                    Transform trans = myCharacterTemp.transform.Find(PlayerData.transShoesName);
                    if (trans != null)
                    {
                        trans.gameObject.SetActive(false);
                    }

                    break;
                // The shoe is reused from ShoesPool or loaded from its prefab path, moved onto the
                // UI layer, and placed at the origin of myTransShoes with no rotation and unit
                // scale; BackToNormal hides it again through myTransShoes.
                case "15":
                    BtnReceive.btnLabel.text = "点击领取";
                    GameObject shoes = null;
                    if (ShoesPool.ContainsKey(id))
                    {
                        shoes = ShoesPool[id];
                    }
                    else
                    {
                        shoes = PlayerData.Generate("Shoes/Prefab/shoes_" + id);
                        ShoesPool.Add(id, shoes);
                    }
                    NGUITools.SetLayer(shoes, LayerMask.NameToLayer(LayerName.UI.ToString()));
                    shoes.transform.parent = myTransShoes;
                    shoes.transform.localPosition = Vector3.zero;
                    shoes.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                    shoes.transform.localScale = Vector3.one;

                    shoes.gameObject.SetActive(true);
                    break;
            }
        }
    }

    private ParticleSystem[] listParticleSystem = new ParticleSystem[] { };
    public GameObject openEffect;

    /// <summary>
    /// The particle systems are looked up once and cached; stopping all before playing restarts
    /// each one from the beginning on every opening. If openEffect has none, the lookup repeats on
    /// each call.
    /// </summary>
    public void ShowOpenEffect()
    {
        if (listParticleSystem.Length <= 0)
        {
            listParticleSystem = openEffect.GetComponentsInChildren<ParticleSystem>();
        }
        for (int i = 0; i < listParticleSystem.Length; i++)
        {
            listParticleSystem[i].Stop();
        }
        for (int i = 0; i < listParticleSystem.Length; i++)
        {
            listParticleSystem[i].Play();
        }
    }


    /// <summary>
    /// Hides every child under the 3D, shoes and 2D roots and every step, shows the award tip when
    /// awardInfo has text, and then replays the packet animation, which brings back the choice
    /// step.
    /// </summary>
    public void BackToNormal()
    {
        for (int i = 0; i < myTrans3D.childCount; i++)
        {
            myTrans3D.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < myTransShoes.childCount; i++)
        {
            myTransShoes.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < myTrans2D.childCount; i++)
        {
            myTrans2D.GetChild(i).gameObject.SetActive(false);
        }
        for (int i = 0; i < StepsUI.Count; i++)
        {
            StepsUI[i].SetActive(false);
        }
        PaySuccessLight.SetActive(false);

        if (!string.IsNullOrEmpty(awardInfo))
        {
            UIManager.self.showAlertTip("恭喜获得：" + awardInfo, 3.3f);
        }

        StartCoroutine(AnimationShow());
    }

    /// <summary>
    /// Calls alternate their start clip: the first call after OnEnable starts at clip 0, the next
    /// at clip 1, then 0 again. Each clip except the last waits its own length. The last clip
    /// starts without a wait, hides the red-packet objects, shows StepsUI[0] and fills the buttons.
    /// With 4 clips: 0, 1 and 2 with waits, then 3. If allAni is empty, the choice step is never
    /// shown.
    /// </summary>
    IEnumerator AnimationShow()
    {
        int i = 0;
        if (isMonkeyOut)
        {
            isMonkeyOut = false;
            i = 1;
        }
        else
        {
            isMonkeyOut = true;
        }
        for (; i < allAni.Length; i++)
        {
            myAni.Play(allAni[i].name);
            if (i < allAni.Length - 1)
            {
                yield return new WaitForSeconds(allAni[i].length);
                continue;
            }
            else
            {
                for (int j = 0; j < myAniRedPacket.Length; j++)
                {
                    myAniRedPacket[j].SetActive(false);
                }

                StepsUI[0].SetActive(true);

                SetInitUI();
            }
        }
    }
}
public class RedPacketGiftInfo
{
    public int payId;
    public string name;
    public int random;
}

/// <summary>
/// One row of the red-packet table. Costs are type_count, reward pools are id_weight entries joined
/// by commas, the getNum fields give how many rewards each side draws, doubleRandom is a percentage
/// and pushId is type_id.
/// </summary>
[System.Serializable]
public class RedPacketItem
{
    public int isGuide;
    public int lv;
    public string costLeft;
    public string costRight;
    public string randomLeft;
    public string randomRight;
    public int getNumLeft;
    public int getNumRight;
    public string showValueLeft;
    public string showValueRight;

    public int doubleRandom;
    public string pushId;
    public string notice;


    /// <summary>
    /// Scratch lists reused on every call; the returned list is randomResult itself, so the next
    /// call on the same row clears and refills a list a caller may still hold.
    /// </summary>
    List<int> randomResult = new List<int>();
    List<int> tempRandom = new List<int>();
    List<int> tempId = new List<int>();
    /// <summary>
    /// Weighted draw without replacement. Each draw picks r in [0, total) and walks the running sum
    /// of weights, taking the first entry where r &lt;= sum, then removes that entry and its
    /// weight. Example: "101_50,102_30,103_20" with num 2 gives total 100; r = 60 passes 50 and
    /// stops at 80, picking 102; total becomes 70 and r = 10 picks 101. An entry without an
    /// underscore returns null at once.
    /// </summary>
    public List<int> GetItemId(string info, int num)
    {
        tempRandom.Clear();
        tempId.Clear();
        randomResult.Clear();
        int total = 0;

        string[] temps = info.Split(',');
        string[] temps2;
        for (int i = 0; i < temps.Length; i++)
        {
            temps2 = temps[i].Split('_');
            if (temps2.Length > 1)
            {
                total += int.Parse(temps2[1]);
                tempId.Add(int.Parse(temps2[0]));
                tempRandom.Add(int.Parse(temps2[1]));
            }
            else
            {
                Debug.LogError("配表错误，缺少下滑符号分割！");
                return null;
            }
        }

        for (int i = 0; i < num; i++)
        {
            int curRandom = UnityEngine.Random.Range(0, total);
            int cur = 0;
            for (int j = 0; j < tempRandom.Count; j++)
            {
                cur += tempRandom[j];
                if (curRandom <= cur)
                {
                    randomResult.Add(tempId[j]);
                    total -= tempRandom[j];
                    tempRandom.RemoveAt(j);
                    tempId.RemoveAt(j);
                    break;
                }
            }
        }

        // When num is larger than the entry count, later draws find no entries and add nothing, so
        // the count check returns null.
        if (randomResult.Count != num)
        {
            Debug.LogError("随机出错，个数不匹配！");
            return null;
        }
        return randomResult;
    }
}

/// <summary>
/// The reward string is passed to WordConfig for names, sprites and granting, and is looked up by
/// id through rewardCfg.
/// </summary>
public class RedPacketRewardItem //礼包随机物品  
{
    public int id;
    public string reward;
    public string notice;
}


internal class DoubleGiftPushItem
{
    public int pageId;
    public int giftType;
    public int showRate;
    public int showTime;
}
/// <summary>
/// Class RoleLotteryData.
/// </summary>
public class RoleLotteryData
{
    /// <summary>
    /// 唯一id
    /// </summary>
    public int id;
    /// <summary>
    /// 对应奖品类型 如皮肤 ,钻石，道具
    /// </summary>
    public string type;
    /// <summary>
    /// 配置文件的ID
    /// </summary>
    public int itemId;
    /// <summary>
    /// 抽中的数量
    /// </summary>
    public int rewardNum;
    /// <summary>
    /// 缩略图
    /// </summary>
    public string thumbnail;

    /// <summary>
    /// 图集的ID
    /// </summary>
    public string spriteName;

    /// <summary>
    /// 结果展示图
    /// </summary>
    public string resultShowSprite;
    /// <summary>
    /// 兑换部分跳转的功能
    /// </summary> 
    public string exchangeReward;
    /// <summary>
    /// 兑换的文字部分
    /// </summary>
    public string exchangeSpriteName;
    /// <summary>
    /// 抽中的中奖概率
    /// </summary>
    public float getRate;

    public string notice;
}/// <summary>
 /// Class RoleLotteryItem.
 /// </summary>
public class RoleLotteryItem : MonoBehaviour
{
    /// <summary>
    /// 是否需要移动
    /// </summary>
    public bool isNeedMove = false;
    /// <summary>
    /// 带有滚动方式的ID
    /// </summary>
    public lotteryLine myLine;
    /// <summary>
    /// 表内的ID 
    /// </summary>
    public int myId = 0;
    /// <summary>
    /// 图片
    /// </summary>
    public UISprite mySprite;
    /// <summary>
    /// 描述
    /// </summary>
    public UILabel myNum;
    /// <summary>
    /// Inits the role lottery item.
    /// </summary>
    public void InitRoleLotteryItem()
    {
        // RoleLotteryList is indexed by position, so myId must be a valid list index.
        UIAtlas tempAtlas = RoleLotteryUI.myAtlas;

        mySprite.atlas = tempAtlas;

        if (tempAtlas == RoleLotteryUI.myAtlas)
        {
            mySprite.spriteName = RoleLotteryUI.RoleLotteryList[myId].thumbnail;
        }

        myNum.text = "x" + RoleLotteryUI.RoleLotteryList[myId].rewardNum;
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
    {
        // Wrap-around scrolling: once the item reaches limetY or lower, it jumps up by
        // BackLineChildCount() times intervalY. For example, a value of 6 with an interval of 100
        // moves it up 600.
        if (isNeedMove)
        {
            RoleLotteryUI roleLotteryUi = RoleLotteryUI.instance;
            if (transform.localPosition.y <= roleLotteryUi.limetY)
            {
                float t = 0;
                t = roleLotteryUi.BackLineChildCount();
                t *= roleLotteryUi.intervalY;
                transform.localPosition = transform.localPosition + new Vector3(0, t, 0);
            }
        }
    }
}
/// <summary>
/// Class RoleLotteryManager.
/// </summary>
public class RoleLotteryManager : MonoBehaviour
{
    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <value>The instance.</value>
    public static RoleLotteryManager Instance
    {
        // Created on first access on a new GameObject that survives scene loads; _instance is
        // assigned only here, so a manager placed in a scene is not picked up by this property.
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("RoleLotteryManager");
                _instance = go.AddComponent<RoleLotteryManager>();
                DontDestroyOnLoad(go);
            }
            return _instance;
        }
    }
    /// <summary>
    /// The instance
    /// 单例
    /// </summary>
    private static RoleLotteryManager _instance;
    /// <summary>
    /// The asset
    /// </summary>
    WWW asset;
    public string roleLotteryServerData = "";
    /// <summary>
    /// The resource URL
    /// </summary>
    public string resUrl = "";
    /// <summary>
    /// The role lottery list
    /// </summary>
    public List<RoleLotteryData> data = new List<RoleLotteryData>();
    /// <summary>
    /// The is downloading
    /// 是否正在加载
    /// </summary>
    bool isDownloading = false;
    /// <summary>
    /// Inits the role lottery.
    /// </summary>
    /// <param name="callback">function</param>
    public void InitRoleLottery(CallBack_Void callback)
    {
        // In the editor the atlas is copied from Resources and the config is loaded at once, and
        // the callback is invoked directly, so it must not be null there; a missing atlas returns
        // without calling the callback. Elsewhere loading goes through DownLoad.
        if (Application.isEditor)
        {
            var atlas = Resources.Load("Temp/" + RoleLotteryUI.serverAtlas, typeof(UIAtlas));
            if (atlas == null) return;
            RoleLotteryUI.myAtlas = (Instantiate(atlas) as UIAtlas);
            FileUtil.loadConfig("RoleLotteryConfig", ref RoleLotteryUI.RoleLotteryList, null, false);
            callback.Invoke();
        }
        else
        {
            StartCoroutine(DownLoad(callback));
        }
    }
    /// <summary>
    /// Downs the load.
    /// </summary>
    IEnumerator DownLoad(CallBack_Void callback)
    {
        // While a download is running the call does nothing, and its callback never fires. A set
        // resUrl is saved through PlayerUtils; with no URL and no internet it stops quietly, and
        // with no URL but internet it logs an error.
        if (!isDownloading)
        {
            if (!string.IsNullOrEmpty(resUrl))
            {
                PlayerUtils.Save("RoleLotteryManager__", resUrl);
            }
            else if (!PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
            {
                yield break;
            }

            string url = resUrl;
            if (string.IsNullOrEmpty(url))
            {
                Debug.LogError("RoleLottery url is null");
                yield break;
            }
            // Set only once a download starts, so a call that stops above leaves later calls free.
            isDownloading = true;
            // The cache holds the bundle per version, so the same version reuses the cached copy
            // and a higher version forces a fresh download.
            asset = WWW.LoadFromCacheOrDownload(url, GetAssetVersion());
            yield return asset;

            if (asset != null && string.IsNullOrEmpty(asset.error))
            {
                AssetBundle Asset = asset.assetBundle;
                RoleLotteryUI.myAtlas = Asset.Load(RoleLotteryUI.serverAtlas, typeof(UIAtlas)) as UIAtlas;

                TextAsset bindata = Asset.Load("RoleLotteryConfig", typeof(TextAsset)) as TextAsset;

                LTool.OpenSerializedInfoByContent(bindata.text, ref data);

                // Only non-empty data replaces RoleLotteryList and triggers the callback;
                // otherwise the old list stays.
                if (data != null && data.Count > 0)
                {
                    RoleLotteryUI.RoleLotteryList.Clear();
                    RoleLotteryUI.RoleLotteryList.AddRange(data);
                    if (callback != null)
                    {
                        callback.Invoke();
                    }
                }
                else
                {
                    Debug.LogError("the rolelottery config data is wrong");
                }
                // The bundle is unloaded without unloading the objects already taken from it; a
                // failed load has no bundle to unload.
                Asset.Unload(false);
            }
            else
            {
                // A failed load raises the version so the next attempt does not reuse the cached
                // copy.
                AddAssetVersion();
            }

            isDownloading = false;
        }
    }
    /// <summary>
    /// Gets the version of the asset.
    /// </summary>
    /// <returns>System.Int32.</returns>
    int GetAssetVersion()
    {
        return PlayerUtils.GetInt("ROLELOTTERY_VERSION", 1);
    }
    /// <summary>
    /// Adds the version of the asset.
    /// </summary>
    void AddAssetVersion()
    {
        // The version is raised only with an internet connection, so failures while offline don't
        // keep raising it.
        if (PaymentManagerDemo.instance.paymentSdk.isHaveInternet)
        {
            PlayerUtils.Save("ROLELOTTERY_VERSION", (GetAssetVersion() + 1));
        }
    }
    /// <summary>
    /// Opens the panel.
    /// </summary>
    public void OpenPanel()
    {
        UIManager.self.ShowPanel(UIManager.self.RoleLotteryPanel, true);
        RoleLotteryUI.instance.InitDate();
        RoleLotteryUI.instance.ReflashUI();
    }
}
