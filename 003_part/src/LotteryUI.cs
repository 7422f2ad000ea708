/*
 * Runs a ten-slot prize wheel. StartLottery has CalculateAward draw a weighted slot and grant it
 * at once through NewGetAward, then Rotate raises startRot so Update spins the needle and
 * highlights the slot under it. Once the spin slows below a threshold, AdjustNeedle eases the
 * needle onto the chosen slot and GetAward shows the matching message. startRot and isAdjust are
 * shared by these steps and block a new start or closing while either is set.
 */
using UnityEngine;
using System.Collections;
using GameHelper;
using GameData;
using GameUtil;

public class LotteryUI : MonoBehaviour
{
    public GameObject light1;
    public GameObject light2;

    public GameObject needle;
    public GameObject awardBlock;

    public UILabel coinNum;
    public UILabel diamondNum;
    public UILabel awardInfo;

    public GameObject coinIcon;
    public GameObject lotteryIcon;

    public UILabel coinPrice;
    public UILabel lotteryPrice;

    public GameObject coinBtn;
    public GameObject diamondBtn;

    bool startRot = false;
    bool isAdjust = false;

    /// <summary>
    /// Each entry is "type_count"; in slots 3 and 9 (roles) and 1 and 8 (pets) the second number is
    /// the role or pet id rather than a count.
    /// </summary>
    private string[] awards =
    {
        "7_3",
        "8_5",
        "2_1",
        "4_4",
        "1_1",
        "19_1",
        "6_1000",
        "20_1",
        "8_3",
        "4_7",
    };
    
    /// <summary>
    /// Percentage weights for the same slots, summing to 100.
    /// </summary>
    private float[] probabilitys = { 2, 3.7f, 10, 0.1f, 5, 20, 39, 20, 0.1f, 0.1f };
    private int targetAward = 0;

    float speed = 5;
    float rotTime = 0;
    int rot = 0;
    private bool isGetPet = false;
    private bool isGetRole = false;
    
    void Start()
    {
        if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV")
        {
            SetTencentTVUI();
        }
    }

    /// <summary>
    /// Disables both purchase buttons and hides their add markers on this channel.
    /// </summary>
    void SetTencentTVUI()
    {
        coinBtn.GetComponent<BoxCollider>().enabled = false;
        diamondBtn.GetComponent<BoxCollider>().enabled = false;

        coinBtn.transform.FindChild("add").gameObject.SetActive(false);
        diamondBtn.transform.FindChild("add").gameObject.SetActive(false);

    }
    
    void OnEnable()
    {
        startRot = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (startRot == true)
        {
            rotTime += Time.deltaTime;
            if (rotTime > 0.5f)
            {
                // After half a second the speed follows a cosine from about 24 down; it falls
                // below 5 once rotTime passes about 3.7 s, when the cosine drops under 0.2, and
                // the needle is handed to AdjustNeedle.
                speed = 25 * Mathf.Cos(Mathf.Min(rotTime * 0.5f - 0.5f, Mathf.PI / 2));
                if (speed < 5)
                {
                    EndRotate();
                    StartCoroutine("AdjustNeedle");
                }
            }
            else
            {
                // Ramp-up: at rotTime 0.5 this reaches about 12 degrees per frame.
                speed = 25 * Mathf.Sin(Mathf.Min(Mathf.PI / 2, rotTime));
            }

            needle.transform.RotateAround(needle.transform.position, needle.transform.forward, -speed);
            // Snaps the highlight to the nearest 36-degree slot: z = 50 gives 68 / 36 = 1, so 36
            // degrees.
            awardBlock.transform.localRotation = Quaternion.Euler(0, 0, (int)((needle.transform.localRotation.eulerAngles.z + 18) / 36) * 36);
        }


        coinNum.text = PlayerData.Coin.ToString();
        diamondNum.text = PlayerData.Diamond.ToString();

        PlayerData.self.GetLotteryNum();
    }

    IEnumerator AdjustNeedle()
    {
        isAdjust = true;
        float begin = needle.transform.localRotation.eulerAngles.z;
        // Slot k sits at k * 36 and targetAward is one past the slot, hence the -1; the -15 to 15
        // offset stays inside the ±18 sector, so GetAward reads the same slot. For targetAward 3,
        // end lies from 57 to 87.
        float end = (targetAward - 1) * 36 + UnityEngine.Random.Range(0, 31) - 15;
        float t = Mathf.Abs(needle.transform.localRotation.eulerAngles.z - (end)) / 5;
        // The modulo lets a negative end match: end -10 and z 350 differ by 360, which is 0 after
        // % 360. Each frame turns a fifth of the gap, clamped to 1 to 5 degrees.
        while (Mathf.Abs(needle.transform.localRotation.eulerAngles.z - (end)) % 360 > 1)
        {
            t = Mathf.Abs(needle.transform.localRotation.eulerAngles.z - (end)) % 360 / 5;
            needle.transform.RotateAround(needle.transform.position, needle.transform.forward, -Mathf.Clamp(t, 1, 5));
            awardBlock.transform.localRotation = Quaternion.Euler(0, 0, (int)((needle.transform.localRotation.eulerAngles.z + 18) / 36) * 36);
            print(Mathf.Abs(needle.transform.localRotation.eulerAngles.z - (end)) % 360);
            yield return 1;
        }
        StopCoroutine("Rotate");
        GetAward();
        isAdjust = false;
        yield return 0;
    }

    /// <summary>
    /// Ignored while spinning or adjusting; otherwise it starts a payment request rather than
    /// spinning directly.
    /// </summary>
    void OnStart()
    {
        if (startRot == false)
        {
            if (!isAdjust)
            {
                if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV")
                    TencentTVPay.self.OnLottery();
                else
                    PaymentManagerDemo.instance.onPayEquips(805,false);
            }
        }
    }

    /// <summary>
    /// 旋转接口
    /// </summary>
    void StartLottery()
    {
        CalculateAward();
        StartCoroutine("Rotate");
        PlayerData.self.AddDoLotteryNum();
    }

    /// <summary>
    /// 指针旋转
    /// </summary>
    /// <returns></returns>
    IEnumerator Rotate()
    {
        // Motion is driven by Update; this coroutine only resets the timer, raises startRot and
        // idles until spinning and adjusting end.
        rotTime = 0;
        startRot = true;
        while (startRot || isAdjust)
        {
            yield return new WaitForSeconds(0.1f);
            yield return new WaitForSeconds(0.1f);
        }
        yield return 0;
    }

    void EndRotate()
    {
        startRot = false;
    }

    void GetAward()
    {
        // Adding 18 rounds to the nearest slot; z near 360 gives 10, which % awards.Length maps
        // back to slot 0.
        int awardId = (int)((needle.transform.localRotation.eulerAngles.z + 18) / 36);
        Debug.Log(needle.transform.localRotation.eulerAngles.z);
        Debug.Log("awardId+++  " + (awardId % awards.Length));
        string[] data = awards[awardId % awards.Length].Split('_');

        // The prize was already granted by NewGetAward; here isGetRole and isGetPet only choose
        // between the coin message and the prize picture.
        if (awardId % awards.Length == 3 || awardId % awards.Length == 9)
        {
            if (!isGetRole)
            {
                string info = "您已获得该角色，所以获得10000金币。";
                UIManager.self.commonShowTipUI.Show(info, null);
            }
            else
            {
                UIManager.self.ShowAlertTipWithPic(awards[awardId % awards.Length]);
            }
        }
        else if (awardId % awards.Length == 1 || awardId % awards.Length == 8)
        {
            if (!isGetPet)
            {
                string info = "您已获得该宠物，所以获得10000金币。";
                UIManager.self.commonShowTipUI.Show(info, null);
            }
            else
            {
                UIManager.self.ShowAlertTipWithPic(awards[awardId % awards.Length]);
            }
        }
        else
        {
            ItemType type = (ItemType)int.Parse(data[0]);
            int num = int.Parse(data[1]);
            string getId = PlayerData.self.ConvertItemTypeToItemId(type) + "_" + num;
            UIManager.self.ShowAlertTipWithPic(getId);
        }
    }


    /// <summary>
    /// Grants the prize as soon as the target is drawn, before the wheel spins. An owned role or
    /// pet becomes 10000 coins through "2_10000", and the flags record whether the real prize was
    /// given.
    /// </summary>
    public void NewGetAward(int index)
    {
        isGetPet = false;
        isGetRole = false;

        int awardId = index;
        string[] data = awards[awardId % awards.Length].Split('_');
        
        if (awardId % awards.Length == 3 || awardId % awards.Length == 9)
        {
            if (RoleManager.self.IsRoleUnlock(int.Parse(data[1])))
            {
                WordConfig.addUserItem("2_10000");
            }
            else
            {
                isGetRole = true;
                WordConfig.addUserItem(awards[awardId % awards.Length]);
            }
        }
        else if (awardId % awards.Length == 1 || awardId % awards.Length == 8)
        {
            if (PetEggManager.GetInstance().isGotPet(int.Parse(data[1])))
            {
                WordConfig.addUserItem("2_10000");
            }
            else
            {
                isGetPet = true;
                PetEggManager.GetInstance().onGotPetEgg(int.Parse(data[1]));
            }
        }
        else
        {
            ItemType type = (ItemType)int.Parse(data[0]);
            int num = int.Parse(data[1]);
            PlayerData.self.AddItem(type, num);
        }
    }
    void OnClose()
    {
        // Closing is blocked while the wheel moves so GetAward still runs.
        if (!startRot && !isAdjust)
            UIManager.self.ShowPanel(gameObject, false);
    }
    /// <summary>
    /// Loop leaves i one past the chosen entry, hence i - 1; the float Range gives 0 to 100, so
    /// draw 6 (0+2+3.7 ≤ 6 &lt; 15.7) lands on index 2.
    /// </summary>
    void CalculateAward()
    {
        float p = UnityEngine.Random.Range(0f, 100f);
        float totalPro = 0;
        Debug.Log("p:" + p + " totalPro:" + totalPro);
        int i = 0;
        for (i = 0; i < probabilitys.Length; i++)
        {

            if (p < totalPro)
            {
                break;
            }
            totalPro += probabilitys[i];

        }
        // targetAward keeps the one-past value, which AdjustNeedle converts back with its -1.
        targetAward = i;
        Debug.Log("targetAward:" + i);
        NewGetAward(i-1);
    }

    void BuyCoin()
    {
        PlayerData.self.openChargePage();
    }

    void BuyDiamond()
    {
        PlayerData.self.openChargePage();
    }
}
