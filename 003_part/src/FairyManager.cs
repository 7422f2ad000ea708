/*
 * Persists and applies pet and fairy-mode state for the game, reached through the static self that
 * Awake sets. Pet visibility and the current pet are kept in PlayerPrefs under separate
 * Rank360-prefixed keys when is360RankPkModel is on. Fairy mode and count are stored through
 * MD5Code. OnChangePetVisible turns the first visible pet's PetEggNode into the run bonus fields.
 * UseStartFairy and UseEndFairy trigger the stored mode, and each trigger spends one charge and
 * saves. init must size pets before any pet-index loop runs.
 */
using System;
using UnityEngine;

public class FairyManager : MonoBehaviour
{
    public static FairyManager self;

    public Vector3 pos0;
    public Vector3 pos1;
    public GameObject FairyUI;
    public GameObject FairyInfoUI;
    public int buyTimes;
    public int deleteTimes;
    /// <summary>
    /// Parallel to fairyModes: index i of one names index i of the other, so both arrays must keep
    /// the same order and length.
    /// </summary>
    private string[] fairyModeStrs = new string[] { "None", "Debility", "Welfare", "Poor", "Rich" };
    private FairyMode[] fairyModes = new FairyMode[] { FairyMode.None, FairyMode.Debility, FairyMode.Welfare, FairyMode.Poor, FairyMode.Rich };
    public bool isFairyHelmet = false;
    public bool isFly = false;
    public bool isBoxDrop = false;
    public bool isSurrection = false;
    public bool isPoor = false;
    public bool isRich = false;
    public float scoreAdd;             //积分加成
    public float coinAdd;              //金币加成
    public FairyMode fairyMode;        //当前魔法模式
    public int fairyNum;               //魔法数量

    public PushEggUIFrom buyPetAfter = PushEggUIFrom.None;
    /// <summary>
    /// Reads a 0/1 flag per pet index, and a missing key reads as hidden. With is360RankPkModel
    /// set, Rank360-prefixed keys are used so the two modes keep separate pet state.
    /// </summary>
    public bool getPetVisible(int id)
    {
      if(PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
        return PlayerPrefs.GetInt("Rank360petVisibleReg_" + id, 0) == 1 ? true : false;
      else
        return PlayerPrefs.GetInt("petVisibleReg_" + id, 0) == 1 ? true : false;
    }

    public void setPetVisible(int id, bool visible)
    {
      if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
        PlayerPrefs.SetInt("Rank360petVisibleReg_" + id, visible ? 1 : 0);
      else
        PlayerPrefs.SetInt("petVisibleReg_" + id, visible ? 1 : 0);
    }

    public int getCurPet()
    {
      if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
        return PlayerPrefs.GetInt("Rank360currentPetIndex", 1);
      else
        return PlayerPrefs.GetInt("currentPetIndex", 1);
    }

    public void saveCurPet(int id)
    {
      if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
        PlayerPrefs.SetInt("Rank360currentPetIndex", id);
      else
        PlayerPrefs.SetInt("currentPetIndex", id);
    }

    /// <summary>
    /// Ownership uses one key set regardless of is360RankPkModel, unlike visibility and the current
    /// pet.
    /// </summary>
    public bool isHasPet(int id)
    {
        return PlayerPrefs.GetInt("petOwnReg_" + id, 0) == 1 ? true : false;
    }

    /// <summary>
    /// Marks the pet owned, then makes it the only visible pet by first clearing every index in
    /// pets. RoleUI refreshes only if its panel is open.
    /// </summary>
    public void unLockPet(int id)
    {
        PlayerPrefs.SetInt("petOwnReg_" + id, 1); // 保存宠物拥有状态

        for (int i = 0; i < pets.Length; i++)
        {
            self.setPetVisible(i, false);
        }

        self.setPetVisible(id, true);

        if (UIManager.self.RoleUI.activeSelf)
        {
            RoleUI.self.OnChangePetVisible();
        }
    }
    public int showPetID = 0;

    #region NewLoad
    #region FairyLoad
    private string fairyModeStr;       //字符串型的魔法模式
    private string fairyNumStr;        //字符串型的魔法数量
    public float targetAmount;         //虚弱血量
    public int petCount;
    public Transform[] pets;
    public Transform[] jianyingPets;
    public Transform petParentTrans;
    public bool isClose=false;
    public PetEggNode curGamePetEgg;
    public PetInfo[] petInfos;
    public string petEggPrices = "2_1000,3_70,3_200,3_100,2_5000,3_140,3_280";
    #endregion

    /// <summary>
    /// Sizes pets to the number of eggs in PetEggManager. The slots start null and FairyUI fills
    /// them as models load.
    /// </summary>
    public void init()
    {
      int cc = PetEggManager.GetInstance().petEggDic.Count;
        pets = new Transform[cc];
    }
    #endregion

    void Awake()
    {
      self = this;
    }

    #region Load、Save
    //获取本地储存的魔法相关变量
    public void GetFairyPrefs()
    {
        // A missing key falls back to the encoded default, so a first run yields mode None and
        // count 0. If the decoded mode matches no entry, fairyMode keeps its earlier value, and a
        // non-numeric count makes int.Parse throw.
        fairyModeStr = MD5Code.Decode(PlayerPrefs.GetString("fairymode", MD5Code.Encode("None")));
        fairyNumStr = MD5Code.Decode(PlayerPrefs.GetString("fairynum", MD5Code.Encode("0")));

        for (int i = 0; i < fairyModeStrs.Length; i++)
        {
            if (fairyModeStrs[i] == fairyModeStr)
            {
                fairyMode = fairyModes[i];
            }
        }
        fairyNum = int.Parse(fairyNumStr);
    }

    //储存当前的魔法相关变量至手机
    public void SetFairyPrefs()
    {
        // Maps the enum back to its string through the parallel arrays. Both values are written
        // through MD5Code.Encode, the form GetFairyPrefs decodes.
        for (int i = 0; i < fairyModes.Length; i++)
        {
            if (fairyModes[i] == fairyMode)
            {
                fairyModeStr = fairyModeStrs[i];
                break;
            }
        }
        fairyNumStr = fairyNum.ToString();

        PlayerPrefs.SetString("fairymode", MD5Code.Encode(fairyModeStr));
        PlayerPrefs.SetString("fairynum", MD5Code.Encode(fairyNumStr));
    }
    #endregion

    public int BuyTimes
    {
        get
        {
            // Each get rereads PlayerPrefs and overwrites the buyTimes field, so the stored value
            // wins over a direct write to the field.
            buyTimes = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("buytimes", MD5Code.Encode("0"))));
            return buyTimes;
        }
        set
        {
            buyTimes = value;
            PlayerPrefs.SetString("buytimes", MD5Code.Encode(buyTimes.ToString()));
        }
    }
    public int DeleteTimes
    {
        get
        {
            deleteTimes = int.Parse(MD5Code.Decode(PlayerPrefs.GetString("deletetimes", MD5Code.Encode("0"))));
            return deleteTimes;
        }
        set
        {
            deleteTimes = value;
            PlayerPrefs.SetString("deletetimes", MD5Code.Encode(deleteTimes.ToString()));
        }
    }

    #region Method
    public void UseStartFairy()
    {
        // Only Debility and Welfare act at the start of a run; Poor and Rich are handled by
        // UseEndFairy.
        switch (fairyMode)
        {
            case FairyMode.Debility:
                DebilityFairyMode();
                break;
            case FairyMode.Welfare:
                WelfareFairyMode();
                break;
        }
    }

    /// <returns>结束时调用的魔法效果(吝啬返回值为0.5，金钱返回值为2)</returns>
    public float UseEndFairy()
    {
        // Modes other than Poor and Rich return a multiplier of 1 and spend no charge.
        switch (fairyMode)
        {
            case FairyMode.Poor:
                PoorFairyMode();
                return 0.5f;
            case FairyMode.Rich:
                RichFairyMode();
                return 2;
            default:
                return 1;
        }
    }

    public void DebilityFairyMode()
    {
        SetMode();
        BearUIManager.getInstance().mInf.SetLife();
        // Marks a target 0.2 below the current heart fill; for example, a fill of 1.0 gives 0.8.
        targetAmount = GameRunUI.self.hearts.fillAmount - 0.2f;
        GameRunUI.self.hearts.color = Color.red;

    }
    public void WelfareFairyMode()
    {
        SetMode();
        PropManager.self.isHelmet = true;
        isFairyHelmet = true;
    }
    public void PoorFairyMode()
    {
        SetMode();
        isPoor = true;
    }
    public void RichFairyMode()
    {
        SetMode();
        isRich = true;
    }

    //设置模式
    void SetMode()
    {
        // With fairyNum 1 the count reaches 0, the mode becomes None, and that state is what gets
        // saved.
        fairyNum--;
        if (fairyNum <= 0)
        {
            fairyMode = FairyMode.None;
        }
        SetFairyPrefs();
    }
    #endregion

    #region 新宠物模块
    // 给UI面板获取绑定宠物的id
    public int GetBindPetID()
    {
        int petId = -1;
        // Returns the first visible pet index, or -1 if none is visible or pets is empty.
        for (int i = 0; i < self.pets.Length; i++)
        {
            if (self.getPetVisible(i))
            {
                petId = i;
                break;
            }
            else
            {
                petId = -1;
            }
        }
        return petId;
    }

    // 给UI面板获取绑定宠物的等级
    public int GetBindPetLevel()
    {
        int curId = GetBindPetID();
        if (curId != -1)
        {
            PetEggManager manager = PetEggManager.GetInstance();
            // Egg keys are the index plus one as a string, so index 0 looks up "1". node.level is
            // zero-based, hence the +1 for display.
            PetEggNode node = manager.GetPetEgg((curId + 1).ToString());
            return (node.level + 1);
        }
        else
        {
            return 0;
        }
    }

    public int horseChangeLevel = 10;

    public void ShowFairyInfo()
    {
        UIManager.self.ShowPanel(UIManager.self.FairyInfoUI, true);

        TweenScale ts = UITweener.Begin<TweenScale>(UIManager.self.FairyInfoUI, 0.2f);
        ts.from = Vector3.one * 0.5f;
        ts.to = Vector3.one;
    }

    private void CloseFairyUI()
    {
        UIManager.self.ShowPanel(UIManager.self.FairyInfoUI, false);
    }

    public void OnChangePetVisible()
    {
        // Bonuses come from the first visible pet. A stat of 0 disables that bonus; otherwise it
        // is (stat + level) * 0.01, so score 5 at level 2 gives 0.07. Fly and box drop unlock when
        // their required level is at most level + 1. If no pet is visible, every field ends reset.
        for (int i = 0; i < self.pets.Length; i++)
        {
            if (self.getPetVisible(i))
            {
                PetEggManager manager = PetEggManager.GetInstance();
                PetEggNode node = manager.GetPetEgg((i + 1).ToString());

                self.scoreAdd = node.score == 0 ? 0 : (node.score + node.level) * 0.01f;
                self.coinAdd = node.gold == 0 ? 0 : (node.gold + node.level) * 0.01f;
                self.isFairyHelmet = node.defend == 0 ? false : true;
                self.isFly = (node.fly == 1 && node.flyLevel <= node.level + 1) ? true : false;
                self.isBoxDrop = (node.boxdrop == 1 && node.dropBoxLevel <= node.level + 1) ? true : false;
                self.isSurrection = node.revive == 0 ? false : true;

                break;
            }
            else
            {
                self.scoreAdd = 0f;
                self.coinAdd = 0f;
                self.isFairyHelmet = false;
                self.isFly = false;
                self.isBoxDrop = false;
                self.isSurrection = false;
            }
        }
    }
    #endregion

    public int GetRandomLockPetID()
    {
        // Returns 0 once all special pets are owned. Otherwise it draws from 1 to 8, since Range's
        // int maximum is exclusive, and skips owned ids and ids 1, 2 and 5.
        if (PetEggManager.GetInstance().IsGetAllSpecialPet()) return 0;
        int index = 0;
        while (true)
        {
           index = UnityEngine.Random.Range(1, 9);
            if (PetEggManager.GetInstance().isGotPet(index))
            {
                continue;
            }
            switch (index)
            {
                case 1:
                case 2:
                case 5:
                    continue;
                default:
                    return index;
            }
        }
    }
}
