/*
 * Drives the in-run HUD. Every frame, Update refreshes the score, coin, red-envelope, life and
 * prop-count widgets from BearUIManager's mInf, PropManager and ItemDropMgr. Update also advances
 * the timed fairy box drop, the distance-based resurrection award and, when the player entered a
 * challenge, the next-target or single-PK opponent display. OnEnable resets the widgets and caches
 * the sorted opponent list, which initData then walks to set up the award and first target for a
 * run, so OnEnable must run first. Prop buttons spend items only while Master.gameState is run,
 * and several coroutines fly pickup icons toward their counters.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GameRunUI : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake so other code can reach the HUD without a lookup; if several instances
    /// awake, the last one assigned wins.
    /// </summary>
    public static GameRunUI self;

    public UILabel counter;
    public UILabel score;
    public UILabel distance;
    public UILabel coin;
    public UILabel helmetNum;
    public UILabel helmetTime;
    public UILabel doubleCoinNum;
    public UILabel magnetNum;
    public UILabel redNum;

    //assign
    public GameObject propProgress;
    /// <summary>
    /// Shown only while a helmet is active, with value 1 minus PropManager's helmet progress, so
    /// the bar empties as that progress grows toward 1.
    /// </summary>
    public UISlider helmetProgress;

    bool showHelmetPro;
    /// <summary>
    /// Seconds since the last random prop-button shake; Update advances it only outside guide mode
    /// and award maps and resets it once it passes 10 seconds.
    /// </summary>
    float timer;

    public Animation magnetAni;
    public Animation doubleAni;
    public Animation helmetAni;

    private int MaxTime = 30;
    public UILabel distanceLabel;
    public GameObject distancePanel;
    /// <summary>
    /// Filled to current lives over 5, e.g. 3 lives gives 0.6; maxhearts is filled the same way
    /// from the selected role's entry in CurLifes.
    /// </summary>
    public UISprite hearts;
    public UISprite maxhearts;
    public UILabel mapName;

    public UILabel boxNum;
    public UISprite boxSprite;
    public GameObject puzzle;

    public GameObject pauseSprite;

    public UISprite hurtSp; //受伤损失生命暗红色背景

    public GameObject petAward;
    public UISprite awardSp;
    public GameObject awardGroup;
    //最高分挑战
    public GameObject challegeGroup;
    public UILabel challengeLabel;
    public GameObject beatCha;

    public UILabel challengeNameLabel;
    public UILabel tipLabel;

    /// <summary>
    /// Copy of PlayerData's resurrection award type taken by getAwardSp just before it picks the
    /// matching sprite.
    /// </summary>
    ResurrectionAwardType awardType;

    /// <summary>
    /// Phase of the portrait pulse in updateChallenge, kept in [0, 2) by a modulo after each
    /// frame's increment.
    /// </summary>
    float uptime;

    /// <summary>
    /// Opponents sorted by ChallengeManger, loaded in OnEnable only when the player joined a
    /// challenge and left as it was otherwise; getNextTarget and updateChallenge index into it with
    /// nextTargetIndex.
    /// </summary>
    private ChallengeUserInfo[] cChallengeUsersInfo = null;
    /// <summary>
    /// The player's nickname, URL-unescaped from PlayerPrefs in initData, shown once the index has
    /// run past every opponent.
    /// </summary>
    string nName = "";
    /// <summary>
    /// Index of the opponent being chased; -1 until initData sets it, and any value past the last
    /// index means the whole list has been overtaken.
    /// </summary>
    private int nextTargetIndex = -1;
    /// <summary>
    /// Set while doAwardAni is moving the award icon so that playAwardAni, which updateAward calls
    /// every frame, does not restart the flight.
    /// </summary>
    private bool isPlayingAwardAni = false;
    /// <summary>
    /// Current opponent to beat; getNextTarget sets it to null only when the index runs past the
    /// end and leaves it unchanged for a null slot or an empty list.
    /// </summary>
    public ChallengeUserInfo nextTarget = null;
     /// <summary>
     /// Last opponent overtaken, recorded by updateChallenge just before the index advances.
     /// </summary>
     public ChallengeUserInfo prePassTarget = null;
    void Awake()
    {
        self = this;
    }
	public GameObject portrait;
	public GameObject challengeLabel1;
    public GameObject pauseBtn;
    public GameObject magmetBtn;
    public GameObject helmetBtn;
    public GameObject doubleCoinBtn;

    public Camera nguiCamera;
    public GameObject rank360Tip2;

    public UILabel limitTimeLabel;

    /// <summary>
    /// Formats seconds as minutes:seconds:hundredths. For example, 125.456 gives m = 2 and a
    /// remainder of 5.456, so s = 5; "f2" formatting gives "5.46", and the digits after the point
    /// give ms = 46, showing 02:05:46. The invariant culture guarantees the '.' that Split relies
    /// on.
    /// </summary>
    public void showLimitTime(float limitTime)
    {
        int m = Mathf.FloorToInt(limitTime / 60);
        limitTime = limitTime % 60;
        int s = Mathf.FloorToInt(limitTime);
        string timef2 = limitTime.ToString("f2", System.Globalization.CultureInfo.InvariantCulture);
        int ms = int.Parse(timef2.Split('.')[1]);
        // The label is activated here so a countdown pushed in shows even when OnEnable hid it.
        if (!limitTimeLabel.gameObject.active)
            limitTimeLabel.gameObject.SetActive(true);
        limitTimeLabel.text = "结束倒计时" + m.ToString("00") + ":" + s.ToString("00") + ":" + ms.ToString("00");
    }

    public GameObject jewelItem;
    int jewelCount = 0;      //几颗碎片，挂时扩展 

    public Texture tex;
    /// <summary>
    /// Acts only during a running game; the purchase itself is handed to PaymentManagerDemo with
    /// the arguments 22 and false.
    /// </summary>
    void onPackageClick()
    {
        if (Master.gameState == GameState.run)
        {
            PaymentManagerDemo.instance.onPayEquips(22, false);
        }
    }

    public TweenScale mTweenScale;
    public GameObject EverydayTask;
    public Texture image;
    public UITexture[] fragments;
    /// <summary>
    /// Forwards to OnPause so a close request gets the same guide and game-state checks as the
    /// pause button.
    /// </summary>
    void OnClose()
    {
        OnPause();
    }

    /// <summary>
    /// Started by name so that ShowDistancePanel can cancel the flash with StopCoroutine("doHurt").
    /// </summary>
    public void onHurt()
    {
        StartCoroutine("doHurt");
    }

    /// <summary>
    /// Flashes the dark-red hurt overlay and fades it out one frame at a time before hiding it.
    /// </summary>
    IEnumerator doHurt()
    {
        hurtSp.gameObject.SetActive(true);
        hurtSp.enabled = true;
        Color color = hurtSp.color;
        color.a = 255;
        hurtSp.color = color;
        for (int i = 0; i < 200; i++)
        {
            // Each frame removes a fifth of the remaining alpha, so starting at 255 it is about 1
            // after 25 frames (255·0.8^25 ≈ 0.96); the loop still runs all 200 frames before the
            // overlay is hidden.
            color.a += (0f - color.a) * 0.2f;
            hurtSp.color = color;
            yield return 1;
        }

        hurtSp.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears any flying pickup items and withdraws the overlay button rectangles reported by
    /// NotifyUseOutFit(true) in OnEnable.
    /// </summary>
    void OnDisable()
    {
        DeleteMoveItems();
        Debug.Log("OnGameRunDisable");       
        Debug.Log("TencentOutFitDisable");
        NotifyUseOutFit(false);
    }

    /// <summary>
    /// Reports the pause and three prop buttons to the channel SDK as 50×50 rectangles, with show
    /// deciding whether they are active, after switching the SDK's game mode to 1 for show or 0
    /// otherwise.
    /// </summary>
    public void NotifyUseOutFit(bool show = false)
    {
        // Everything below runs only when the SDK's script-define symbol equals this channel
        // string; on any other channel the method does nothing.
        if (PlatformSDKManager.instance.scriptDefineSymbol == "Channel_TencentTV")
        {
            if (show)
            {
            Debug.Log("setGameMode1");
            PlatformSDKManager.instance.channelSDK.setGameMode(1);
            }
            else
            {
            Debug.Log("setGameMode0");
            PlatformSDKManager.instance.channelSDK.setGameMode(0);   
            }
            Debug.Log("OnGameRunEnable");
            Debug.Log("screenWidth: " +
            Screen.width + "  screenHeiht: " + Screen.height);
            //获取界面元素的坐标需要手动转换坐标体系
            Vector3 pauseBtnScreenPosition = nguiCamera.WorldToScreenPoint(pauseBtn.transform.position);
            Debug.Log("pauseBtnScreenPosition: " + pauseBtnScreenPosition);
            Vector3 magmetBtnScreenPosition = nguiCamera.WorldToScreenPoint(magmetBtn.transform.position);
            Debug.Log("magmetBtnScreenPosition: " + magmetBtnScreenPosition);
            Vector3 helmetBtnScreenPosition = nguiCamera.WorldToScreenPoint(helmetBtn.transform.position);
            Debug.Log("helmetBtnScreenPosition: " + helmetBtnScreenPosition);
            Vector3 doubleCoinBtnScreenPosition = nguiCamera.WorldToScreenPoint(doubleCoinBtn.transform.position);
            Debug.Log("doubleCoinBtnScreenPosition: " + doubleCoinBtnScreenPosition);

            // Unity screen coordinates grow upward from the bottom edge, so Screen.height minus y
            // turns them into top-origin values; e.g. with a height of 720, a button at y 650 is
            // reported at 70.
            PlatformSDKManager.instance.channelSDK.notifyUseOutfit("pauseBtn", "pauseBtn", pauseBtnScreenPosition.x, Screen.height - pauseBtnScreenPosition.y, 50, 50, show);
            PlatformSDKManager.instance.channelSDK.notifyUseOutfit("magmetBtn", "magmetBtn", magmetBtnScreenPosition.x, Screen.height - magmetBtnScreenPosition.y, 50, 50, show);
            PlatformSDKManager.instance.channelSDK.notifyUseOutfit("helmetBtn", "helmetBtn", helmetBtnScreenPosition.x, Screen.height - helmetBtnScreenPosition.y, 50, 50, show);
            PlatformSDKManager.instance.channelSDK.notifyUseOutfit("doubleCoinBtn", "doubleCoinBtn", doubleCoinBtnScreenPosition.x, Screen.height - doubleCoinBtnScreenPosition.y, 50, 50, show);
        }
        
        
    }

    /// <summary>
    /// Removes every child of itemsParent named "moveItem", the name PlayGetScoreItem gives each
    /// spawned item, and hides the floating score label.
    /// </summary>
    void DeleteMoveItems()
    {
        showScore.SetActive(false);
        // Matches are collected first and destroyed afterward, because destroying immediately
        // inside the first loop would shift the child indices being walked.
        List<GameObject> gameObjects = new List<GameObject>();
        for (int i = 0; i < itemsParent.transform.childCount; i++)
        {
            GameObject item = itemsParent.GetChild(i).gameObject;
            if (item.name == "moveItem")
                gameObjects.Add(item);
        }
        for (int i = 0; i < gameObjects.Count; i++)
        {
            if (gameObjects[i] != null)
            {
                DestroyImmediate(gameObjects[i]);
            }
        }
    }

    /// <summary>
    /// Resets the HUD each time the panel is shown. Each fragment slot gets its jewel texture if
    /// that jewel type was selected today and the placeholder image otherwise, so the fragments
    /// array must follow the JewelType order and the jewelTex indices.
    /// </summary>
    void OnEnable()
    {
        helmetHint.SetActive(false);
        useMagnetHint.SetActive(false);
        EverydayTask.SetActive(false);
        int todayindex;
        for (int i = 0; i < fragments.Length; i++)
        {
            todayindex = JewelManager.instance.GetTodaySelectCount((JewelType)i);
            if (todayindex > 0)
            {
                fragments[i].mainTexture = JewelManager.instance.jewelTex[i];
            }
            else
            {
                fragments[i].mainTexture = image;
            }

        }
        UITexture tx;
        // The flying jewel icon uses the activity's game icon while the jewel activity is open and
        // the default texture otherwise.
        if (JewelManager.instance.isOpenActivity)
        {
            tx = jewelItem.GetComponent<UITexture>();
            tx.mainTexture = JewelManager.instance.mData.gameIconTexture;
        }
        else
        {
            tx = jewelItem.GetComponent<UITexture>();
            tx.mainTexture = tex;
        }

        if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
            rank360Tip2.SetActive(true);
        else
            rank360Tip2.SetActive(false);

        Debug.Log("TencentOutFitEnable");
        NotifyUseOutFit(true);
        // When the player joined a challenge, the opponent list is cached here for initData, and
        // the daily-task panel is shrunk to 0.7 and shifted right to make room; otherwise it is
        // full size and centred.
        if(ChallengeManger.self.enterSignType != SignType.NotJoin)
        {
            cChallengeUsersInfo = ChallengeManger.self.GetSortedOtherChallengeUsersInfo();
            EverydayTask.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
            EverydayTask.transform.localPosition = new Vector3(85f, 420f, 0);
        }
        else
        {
            EverydayTask.transform.localScale = new Vector3(1f, 1f, 1f);
            EverydayTask.transform.localPosition = new Vector3(0, 420f, 0);
        }
        boxSprite.spriteName = "201406232128";
        UpdateIcon();
        distancePanel.SetActive(false);
        puzzle.gameObject.SetActive(false);
        hurtSp.gameObject.SetActive(false);
        jewelItem.SetActive(false);
        scoreItem.SetActive(false);

        // The pet award widget is hidden here only when pet 4 is owned or the SDK's rank-PK mode
        // is on; otherwise its state is left for initData and getNextAward.
        if (PetEggManager.GetInstance().isGotPet(4) || PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
        {
            petAward.SetActive(false);
        }
        
        // The countdown label is shown only while the player is in a competition; showLimitTime
        // fills it.
        limitTimeLabel.gameObject.SetActive(PlatformSDKManager.instance.aldeniaSdk.isjoinComptition);

        // A second cleanup so that items spawned while the panel was disabled do not linger when
        // it returns.
        DeleteMoveItems();
    }
    //无限跑地图使用时这些步骤不用重新加载
    public void initData()
    {
        Debug.Log("initGameRunData");
        // Restarts the fairy box timer with a fresh random wait, but only when box drops are
        // enabled.
        InitFiaryBoxDropData();
        
        
        challegeGroup.SetActive(false);

        distance.gameObject.SetActive(false);
        petAward.SetActive(false);
        awardSp.gameObject.SetActive(false);
        // Clears the previous run's resurrection award before getNextAward asks PlayerData for a
        // new one.
        PlayerData.self.resuAwardType = ResurrectionAwardType.None;
        PlayerData.self.awardDis = 0;
        PlayerData.self.awardCount = 0;

        beatCha.SetActive(false);

        bool isGotPet = PetEggManager.GetInstance().isGotPet(4);

        // A distance award is offered only when pet 4 has not been obtained yet.
        if (!isGotPet)
            getNextAward();

        // In the full challenge modes, the target walk starts at index 0 of the sorted list that
        // OnEnable cached.
        if (ChallengeManger.self.enterSignType == SignType.Full_Coin || ChallengeManger.self.enterSignType == SignType.Full_Diamond)
        {
            tipLabel.text = "距离下个目标";
            nName = WWW.UnEscapeURL(PlayerPrefs.GetString("NickName"));
            nextTargetIndex = 0;
            getNextTarget();

            // Skips opponents scoring under 1000. Scores are strings parsed with int.Parse, which
            // throws on non-numeric text.
            while(nextTarget != null&&int.Parse(nextTarget.score) < 1000)
            {
                nextTargetIndex++;
                getNextTarget();
            }
            if (nextTarget != null)
            {
                // The portrait index is kept in PlayerPrefs under the sign-type number followed by
                // the user id. A stored 0 means none has been chosen yet, so a random one from 1
                // to 6 is picked (the int overload of Random.Range excludes 7) and registered
                // through AddUids.
                int imageIndex =PlayerPrefs.GetInt(((int)ChallengeManger.self.enterSignType).ToString()+nextTarget.userId, 0);
                if (imageIndex == 0)
                {
                    imageIndex = UnityEngine.Random.Range(1, 7);
                    ChallengeManger.self.AddUids(nextTarget.userId, imageIndex, ChallengeManger.self.enterSignType);
                }

                Texture2D map = Resources.Load("Portrait/portrait" + imageIndex, typeof(Texture2D)) as Texture2D;
                transform.GetComponent<ImageLoader>().ImageLoad(map);
            }
            else
            {
                // No opponent at or above 1000 remains, so the player's own portrait is shown
                // instead.
                tipLabel.text = "达到最高分";
                Texture2D map = Resources.Load("Portrait/" + ChallengeManger.self.MyPortrait, typeof(Texture2D)) as Texture2D;
                transform.GetComponent<ImageLoader>().ImageLoad(map);
            }
        }
        else if (ChallengeManger.self.IsSinglePK())
        {
            tipLabel.text = "你的对手";
            // Any portrait index outside 1 to 6 falls back to 1 so the Resources path always names
            // one of the six portraits.
            if (ChallengeManger.self.singleEnemyPKInfo.imageIndex <= 6 && ChallengeManger.self.singleEnemyPKInfo.imageIndex >= 1 )
            {

            }
            else
            {
                ChallengeManger.self.singleEnemyPKInfo.imageIndex = 1;
            }
            Texture2D map = Resources.Load("Portrait/portrait" + ChallengeManger.self.singleEnemyPKInfo.imageIndex, typeof(Texture2D)) as Texture2D;
            transform.GetComponent<ImageLoader>().ImageLoad(map);
            challengeNameLabel.text = ChallengeManger.self.singleEnemyPKInfo.nickName;
            challengeLabel.text = "";
            // The virtual opponent's score restarts at 0; updateChallenge shows it climbing until
            // it reaches the opponent's recorded score.
            ChallengeManger.self.virtualEnemyScore = 0;
        }
    }


    /// <summary>
    /// Copies the entry at nextTargetIndex into nextTarget, sets it to null only when the index is
    /// past the end, and leaves it unchanged for a null list, an empty list or a null slot.
    /// </summary>
    void getNextTarget()
    {
        Debug.Log("getNextTarget:" + nextTargetIndex);

        if (cChallengeUsersInfo != null)
        {
            if (cChallengeUsersInfo.Length > 0)
            {
                if (nextTargetIndex > cChallengeUsersInfo.Length - 1)
                {
                    nextTarget = null;
                    return;
                }
                if (cChallengeUsersInfo[nextTargetIndex] != null)
                {
                    nextTarget = cChallengeUsersInfo[nextTargetIndex];
                    Debug.Log("nextTarget.name:" + nextTarget.nickName + ", nextTarget.score:" + nextTarget.score);
                }
                else
                { }
            }
            else
            { }
        }
    }

    /// <summary>
    /// Shows the daily-task panel, restarts every alpha tween under it, and swaps fragment slot i
    /// to its jewel texture; i indexes both fragments and jewelTex.
    /// </summary>
    public void GetEverydayTaskFragment(int i)
    {
        EverydayTask.SetActive(true);
        TweenAlpha[] tweens = EverydayTask.GetComponentsInChildren<TweenAlpha>();
        for (int i2 = 0; i2 < tweens.Length; i2++)
        {
            tweens[i2].ResetToBeginning();
            tweens[i2].PlayForward();
        }
        fragments[i].mainTexture = JewelManager.instance.jewelTex[i];
    }

    /// <summary>
    /// Hides the daily-task panel that GetEverydayTaskFragment showed.
    /// </summary>
    public void EverydayTweenDone()
    {
        EverydayTask.SetActive(false);
    }


    /// <summary>
    /// Shows the distance label and pet award widget unless pet 4 is owned or the SDK's rank-PK
    /// mode is on, in which case both award widgets are hidden.
    /// </summary>
    void getNextAward()
    {
        bool isGotPet = PetEggManager.GetInstance().isGotPet(4);
        int dis = PlayerData.self.getResurrectionAward(false);
        if (isGotPet || PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
        {
            petAward.SetActive(false);
            awardSp.gameObject.SetActive(false);
        }
        else
        {
            distance.gameObject.SetActive(true);
            petAward.SetActive(true);
            awardSp.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Picks the icon for a non-pet award. It returns early unless pet 4 is owned or rank-PK mode
    /// is on, which is exactly when getNextAward hid the pet widget.
    /// </summary>
    void getAwardSp()
    {
        if (!PetEggManager.GetInstance().isGotPet(4) && !PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel) return;

        awardSp.gameObject.SetActive(true);
        awardType = PlayerData.self.resuAwardType;

        int cnt = PlayerData.self.awardCount;
        string spN = "";
        // Props and PetFood choose the sprite by award count; a count the switch does not match,
        // or a type with no case, leaves the sprite name empty.
        switch (awardType)
        {
            case ResurrectionAwardType.Props:
                if (cnt == 1)
                {
                    spN = "201406191633";
                }
                else if (cnt == 2)
                {
                    spN = "201406191634";
                }
                else if (cnt == 3)
                {
                    spN = "201406191640";
                }
                break;
            case ResurrectionAwardType.Coin:
                spN = "201406191623";
                break;
            case ResurrectionAwardType.Box:
                spN = "201406232128";
                break;
            case ResurrectionAwardType.PetFood:
                if (cnt == 1)
                {
                    spN = "fengmiguan";
                }
                else if (cnt == 2)
                {
                    spN = "pingguo";
                }
                break;
            case ResurrectionAwardType.Cup:
                spN = "201406232100";
                break;
        }

        awardSp.spriteName = spN;

    }

    void playAwardAni()
    {
        // updateAward calls this every frame once the distance is reached, so the flag keeps the
        // running flight from being restarted.
        if (isPlayingAwardAni) return;
        getAwardSp();
        isPlayingAwardAni = false;
        StopCoroutine("doAwardAni");
        StartCoroutine("doAwardAni");
    }

    /// <summary>
    /// Flies the award icon to a fixed corner, grants the award and resets the icon. The icon is
    /// chosen before giveUserAward runs, because that call sets the award type to None.
    /// </summary>
    IEnumerator doAwardAni()
    {
        GameObject go = null;
        if (PlayerData.self.resuAwardType == ResurrectionAwardType.Pet)
            go = petAward;
        else go = awardSp.gameObject;

        if (PlayerData.self.resuAwardType == ResurrectionAwardType.Pet)
        {
            // A pet award is granted before the flight, so updateAward sees None at once and stops
            // calling playAwardAni.
            giveUserAward();
        }

        Debug.Log("doAwardAni");
        
        isPlayingAwardAni = true;

		Vector3 tarPos = new Vector3(360, -440, 0);
        distance.gameObject.SetActive(false);
        if (go != null)
        {
            // Each frame moves the icon by 2×deltaTime of the remaining gap (about 3% at 60 fps)
            // until it is within 15 units of (360, -440).
            while (Vector3.Distance(go.transform.localPosition, tarPos) > 15f)
            {
                go.transform.localPosition = Vector3.Lerp(go.transform.localPosition, tarPos, Time.deltaTime * 2f);
                yield return 1;
            }
        }
        

        // Other awards are granted only after the icon arrives. During the flight their type stays
        // set, so the isPlayingAwardAni guard is what blocks a restart.
        if (PlayerData.self.resuAwardType != ResurrectionAwardType.Pet)
        {
            giveUserAward();
        }

        if (go != null)
        {
            // The icon goes back to the local origin and is hidden so that the next award can fly
            // from the same start.
            go.transform.localPosition = Vector3.zero;
            go.SetActive(false);
        }
        isPlayingAwardAni = false;

    }

    /// <summary>
    /// Credits the pending award, with awardCount choosing the prop or food kind or, for Coin, the
    /// amount, and shows an alert; the type is then reset to None, which stops updateAward.
    /// </summary>
    void giveUserAward()
    {
        distance.gameObject.SetActive(false);
        switch (PlayerData.self.resuAwardType)
        {
            case ResurrectionAwardType.Pet:
                PetEggManager.GetInstance().onGotPetEgg(4);
                UIManager.self.showAlertTip("恭喜获得" + WordConfig.PET_NAMES[0] + "宠物蛋x1", 3.3f);
                break;
            case ResurrectionAwardType.Props:
                if (PlayerData.self.awardCount == 1)
                {
                    PlayerData.self.onBuyFlySuccess();
                    UIManager.self.showAlertTip("恭喜获得开场飞行x1", 3.3f);
                }
                else if (PlayerData.self.awardCount == 2)
                {
                    PlayerData.self.onBuyMagnetSuccess();
                    UIManager.self.showAlertTip("恭喜获得吸铁石x1", 3.3f);
                }
                else if (PlayerData.self.awardCount == 3)
                {
                    PlayerData.self.onBuyHelmetSuccess();
                    UIManager.self.showAlertTip("恭喜获得安全帽x1", 3.3f);
                }
                break;
            case ResurrectionAwardType.Coin:
                BearUIManager.getInstance().mInf.PlayerControlAddCoin(PlayerData.self.awardCount);
                UIManager.self.showAlertTip("恭喜获得金币x" + PlayerData.self.awardCount, 3.3f);
                break;
            case ResurrectionAwardType.Box:
                // A box award always adds three boxes.
                ItemDropMgr.AddBox();
                ItemDropMgr.AddBox();
                ItemDropMgr.AddBox();
                UIManager.self.showAlertTip("恭喜获得宝箱x3", 3.3f);
                break;
            case ResurrectionAwardType.PetFood:
                if (PlayerData.self.awardCount == 1)
                {
                    ItemDropMgr.SetFoodHoney(ItemDropMgr.GetFoodHoney() + 1);
                    UIManager.self.showAlertTip("恭喜获得蜂蜜x1", 3.3f);
                }
                else if (PlayerData.self.awardCount == 2)
                {
                    ItemDropMgr.SetFoodApple(ItemDropMgr.GetFoodApple() + 1);
                    UIManager.self.showAlertTip("恭喜获得苹果x1", 3.3f);
                }
                break;
        }

        PlayerData.self.resuAwardType = ResurrectionAwardType.None;
        
    }
    /// <summary>
    /// Seconds accumulated by updateChallenge in single PK; the portrait pulses only between 1 and
    /// 5 seconds, and nothing in this class resets it.
    /// </summary>
    float countTime = 0;


    /// <summary>
    /// Runs every frame while the player is in a challenge. It hides the challenge group during the
    /// guide, tracks the single-PK win or the next target to overtake, and pulses the portrait.
    /// </summary>
    void updateChallenge()
    {
        if (ChallengeManger.self.IsSinglePK())
        {
            if (PlayerData.self.isGuide && challegeGroup.activeSelf)
            {
                challegeGroup.SetActive(false);
            }
            else if (!PlayerData.self.isGuide && !challegeGroup.activeSelf)
            {
                challegeGroup.SetActive(true);
            }
            // The single-PK score adds the level and fairy bonuses: a raw score of 1000 at level
            // 20 with a scoreAdd of 0.1 gives floor(1000×1.2×1.1) = 1320.
            int myScore = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore() * (1 + ExpManager.self.curLevel / 100f) * (1 + FairyManager.self.scoreAdd));
            // Once the state is Win it is not re-evaluated here, so falling behind later does not
            // undo it.
            if (ChallengeManger.self.vsUIState != VSState.Win)
            {
                if (myScore > ChallengeManger.self.singleEnemyPKInfo.score)
                {
                    ChallengeManger.self.vsUIState = VSState.Win;
                }
            }
            // The virtual score is shown while it is below the opponent's recorded score; once it
            // reaches it, the final score, the "portraitl" portrait variant and the beaten marker
            // are shown.
            if (ChallengeManger.self.virtualEnemyScore < ChallengeManger.self.singleEnemyPKInfo.score)
            {
                challengeLabel.text = ChallengeManger.self.virtualEnemyScore + "";
            }
            else
            {
                challengeLabel.text = ChallengeManger.self.singleEnemyPKInfo.score + "";

                Texture2D map = Resources.Load("Portrait/portraitl" + ChallengeManger.self.singleEnemyPKInfo.imageIndex, typeof(Texture2D)) as Texture2D;
                transform.GetComponent<ImageLoader>().ImageLoad(map);
                beatCha.SetActive(true);
            }
            countTime += Time.deltaTime;
            if (countTime > 1f && countTime < 5f)
            {
                uptime += Time.deltaTime;
                uptime %= 2;
                float width = 30;

                // The extra width is 20×|uptime−1|, so the portrait cycles 100→80→100 pixels every
                // 2 seconds (uptime 0.5 gives 90).
                if (uptime > 1)
                {
                    width = 80 * (uptime - 1) / 4f;
                }
                else
                {
                    width = 80 * (1 - uptime) / 4f;
                }
                portrait.GetComponent<UISprite>().SetDimensions((int)width + 80, (int)width + 80);
            }
            else
            {
                portrait.GetComponent<UISprite>().SetDimensions(80, 80);
            }
        }
        else
        {
            if (PlayerData.self.isGuide && challegeGroup.activeSelf)
            {
                challegeGroup.SetActive(false);
            }
            else if (!PlayerData.self.isGuide && !challegeGroup.activeSelf)
            {
                challegeGroup.SetActive(true);
            }
            
            // Outside single PK, the raw score without bonuses is compared with the opponents'
            // scores.
            int myScore = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore());

            if (cChallengeUsersInfo == null)
            {
                challengeLabel.text = myScore + "分"; ;
                return;
            }
            // Once every opponent has been passed, the label shows the player's own name and
            // score.
            if (nextTargetIndex > cChallengeUsersInfo.Length - 1)
            {
                challengeNameLabel.text = nName == null ? "" : nName;
                challengeLabel.text = myScore + "分";
                return;
            }
            // Passing the current target slides the panel, records it in prePassTarget and
            // advances the index. Ani1 is used while more opponents remain and Ani2 for the last
            // one.
            if (myScore >= int.Parse(nextTarget.score))
            {
				Debug.Log("current:"+nextTarget.score);
                if (nextTargetIndex < cChallengeUsersInfo.Length - 1)
                {
                    StartCoroutine(PlayChallengeAni1());
                }
                else
                {
                    StartCoroutine(PlayChallengeAni2());
                }
                prePassTarget = nextTarget;
                nextTargetIndex++;
                Debug.Log("nextTargetIndex:" + nextTargetIndex + ", cChallengeUsersInfo.Length:" + cChallengeUsersInfo.Length);
                // Only while an opponent remains does getNextTarget load the next one; after the
                // last one, nextTarget keeps the opponent just passed.
                if (nextTargetIndex < cChallengeUsersInfo.Length)
                {
                    //大ＰＫ和无限ＰＫ超过提示
                    getNextTarget();
                    UIManager.self.showAlertTip("超过一名玩家！", 3.3f);
                }
                else
                {
                    UIManager.self.showAlertTip("击败本组全民大PK所有玩家！", 3.3f);
                    tipLabel.text = "达到最高分";
                }
            }
            challengeNameLabel.text = nextTarget.nickName;
            challengeLabel.text = (int.Parse(nextTarget.score) - myScore) + "分";
            //动画

            if (int.Parse(nextTarget.score) - myScore < 500)
            {
                uptime += Time.deltaTime;
                uptime %= 2;
                float width = 30;

                if (uptime > 1)
                {
                    width = 80 * (uptime - 1) / 4f;
                }
                else
                {
                    width = 80 * (1 - uptime) / 4f;
                }
                portrait.GetComponent<UISprite>().SetDimensions((int)width + 80, (int)width + 80);
            }
            else
            {
                portrait.GetComponent<UISprite>().SetDimensions(80, 80);
            }
        }
    }

    /// <summary>
    /// Holds the most recently spawned pass effect; each SetPassEffect call instantiates a new one
    /// under the challenge group.
    /// </summary>
    GameObject kuosan;
    public GameObject kuosanPreb;
    void SetPassEffect()
    {
        kuosan=(GameObject)Instantiate(kuosanPreb);
        kuosan.transform.parent = challegeGroup.transform;
        kuosan.transform.localPosition = new Vector3(98.5f, -241, -500);
        kuosan.transform.localRotation = Quaternion.Euler(0, 0, 0);
        kuosan.transform.localScale = new Vector3(1, 1, 1);
    }
    
    /// <summary>
    /// Slides the challenge group up, swaps in the portrait of the opponent now being chased and
    /// slides it back, then spawns the pass effect. The portrait is read after the first wait, by
    /// which point updateChallenge has already advanced nextTarget.
    /// </summary>
    IEnumerator PlayChallengeAni1()
    {
        iTween.MoveTo(challegeGroup, iTween.Hash("position", new Vector3(0, 400f, 0), "time", 3f, "islocal", true));
        yield return new WaitForSeconds(1f);

        Texture2D map = Resources.Load("Portrait/portrait" + nextTarget.imageIndex, typeof(Texture2D)) as Texture2D;
        transform.GetComponent<ImageLoader>().ImageLoad(map);


        iTween.MoveTo(challegeGroup, iTween.Hash("position", new Vector3(0, 0, 0), "time", 1.5f, "islocal", true));
        yield return new WaitForSeconds(1.2f);
        SetPassEffect();
    }


    /// <summary>
    /// Same motion as PlayChallengeAni1, but it ends on the player's own portrait because no
    /// opponents remain.
    /// </summary>
    IEnumerator PlayChallengeAni2()
    {
        iTween.MoveTo(challegeGroup, iTween.Hash("position", new Vector3(0, 400f, 0), "time", 3f, "islocal", true));
        yield return new WaitForSeconds(1f);

        Texture2D map = Resources.Load("Portrait/" + ChallengeManger.self.MyPortrait, typeof(Texture2D)) as Texture2D;
        transform.GetComponent<ImageLoader>().ImageLoad(map);

        iTween.MoveTo(challegeGroup, iTween.Hash("position", new Vector3(0, 0, 0), "time", 1.5f, "islocal", true));
        yield return new WaitForSeconds(1.2f);
        SetPassEffect();
    }

    /// <summary>
    /// Keeps the award group hidden during the guide and, for pending distance awards other than
    /// Cup, counts down the metres left and starts the award flight on arrival.
    /// </summary>
    void updateAward()
    {
        if (PlayerData.self.isGuide && awardGroup.activeSelf)
        {
            awardGroup.SetActive(false);
        }
        else if (!PlayerData.self.isGuide && !awardGroup.activeSelf)
        {
            awardGroup.SetActive(true);
        }

        if (PlayerData.self.resuAwardType == ResurrectionAwardType.None || PlayerData.self.resuAwardType == ResurrectionAwardType.Cup) return;
        int stepDistance = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameDistance());
        
        if (distance.gameObject.activeSelf)
            distance.text = "还需[ff0000]" + (PlayerData.self.awardDis - stepDistance) + "[-]米获得";

        if (stepDistance >= PlayerData.self.awardDis)
        {
            playAwardAni();
        }
    }

    /// <summary>
    /// Copies the helmet, double-coin and magnet stock counts into their labels; the prop buttons
    /// call it after spending an item.
    /// </summary>
    void UpdateIcon()
    {
        helmetNum.text = PropManager.helmetNum.ToString();
        doubleCoinNum.text = PropManager.playtimeDoubleCoinNum.ToString();
        magnetNum.text = PropManager.magnetNum.ToString();
    }

    /// <summary>
    /// Restarts the milestone banner's position tweens from (0, 400, -250) and labels it with the
    /// milestone, 500 metres times the current check index. The hurt flash is cut short so it does
    /// not overlap the banner.
    /// </summary>
    void ShowDistancePanel()
    {
        TweenPosition[] tweens = distancePanel.GetComponents<TweenPosition>();
        
        foreach (TweenPosition tween in tweens)
        {
            tween.ResetToBeginning();
            tween.enabled = true;
        }
        distancePanel.transform.localPosition = new Vector3(0f, 400f, -250f);
        distancePanel.SetActive(true);

        distanceLabel.text = (BearUIManager.getInstance().mInf.GetDisCheck() * 500) + "米";
        StopCoroutine("doHurt");
        hurtSp.enabled = false;
    }

    void HideDistancePanel()
    {
        distancePanel.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        //　碎片掉落新促活
        UpdateFairyBoxDrop();




        updateAward();

        if (ChallengeManger.self.enterSignType != SignType.NotJoin)
        {
            updateChallenge();
        }
        else
        {
            if (challegeGroup.activeSelf)
            {
                challegeGroup.SetActive(false);
            }
        }

        // With a check index of 3, the banner appears once the distance passes 1500. It is shown
        // before AddDisCheck so that its label uses the milestone just crossed.
        if (BearUIManager.getInstance().mInf.GetGameDistance() > BearUIManager.getInstance().mInf.GetDisCheck() * 500)
        {
            ShowDistancePanel();
            BearUIManager.getInstance().mInf.AddDisCheck();
        }

        hearts.fillAmount = BearUIManager.getInstance().mInf.GetLife() / 5f;
        maxhearts.fillAmount = RoleManager.self.CurLifes[RoleManager.self.roleId] / 5f;
        //分数，金币和红包
        boxNum.text = ItemDropMgr.GetBoxCount() > 0 ? "" + ItemDropMgr.GetBoxCount() : "";
        score.text = Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameScore()).ToString();
        coin.text = BearUIManager.getInstance().mInf.GetPlayCoin().ToString();
        redNum.text = BearUIManager.getInstance().mInf.GetGameRedEnvelope().ToString();
        helmetNum.text = PropManager.helmetNum.ToString();
        doubleCoinNum.text = PropManager.playtimeDoubleCoinNum.ToString();
        magnetNum.text = PropManager.magnetNum.ToString();

        // While the road name is shown, it is followed by the floored product of speed and speed
        // multiplier.
        if (BearUIManager.getInstance().mInf.IsShowRoadName())
            mapName.text = BearUIManager.getInstance().mInf.GetCurMap().name + "-" + Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetSpeed() * BearUIManager.getInstance().mInf.GetSpeedMulti());

        if (PropManager.self.isHelmet)
        {
            helmetProgress.gameObject.SetActive(true);
            helmetProgress.sliderValue = 1 - PropManager.self.GetHelmetProgress();
        }
        else
        {
            helmetProgress.gameObject.SetActive(false);
        }
        // In the guide the helmet button shakes while no helmet is active, and on award maps the
        // magnet shakes while no magnet is active; elsewhere a random prop button shakes every 10
        // seconds.
        if (Master.gameMode == GameMode.guide)
        {
            if( !PropManager.self.isHelmet)
                helmetAni.Play("btnShake");
        }
        else if (BearUIManager.getInstance().mInf.IsAwardMap())
        {
            if (!PropManager.self.isMagnet)
                magnetAni.Play("btnShake");
        }
        else
        {
            timer += Time.deltaTime;
            if (timer > 10f)
            {
                timer = 0f;

                ShowRandomPropAni();
            }
        }
    }

    void ShowRandomPropAni()
    {
        // The int overload of Random.Range excludes 3, so each of the three buttons is picked with
        // equal chance.
        int rand = Random.Range(0, 3);
        if (rand == 0)
            magnetAni.Play("btnShake");
        else if (rand == 1)
            doubleAni.Play("btnShake");
        else if (rand == 2)
            helmetAni.Play("btnShake");
    }

    public void ShowPropProgress(PropType type)
    {
        propProgress.SetActiveRecursively(true);
    }

    public void HidePropProgress()
    {
        propProgress.SetActiveRecursively(false);
    }

    public void ShowCountTime()
    {
        StartCoroutine("CountTime");
    }

    /// <summary>
    /// Shows 3, 2 and 1 one second apart, then clears the label.
    /// </summary>
    IEnumerator CountTime()
    {
        counter.text = "3";
        yield return new WaitForSeconds(1f);
        counter.text = "2";
        yield return new WaitForSeconds(1f);
        counter.text = "1";
        yield return new WaitForSeconds(1f);
        counter.text = "";
    }

    /// <summary>
    /// Acts only during a running game without an active helmet. In the guide it sets the helmet
    /// flag and spends one item directly; otherwise PropManager decides, and the achievement counts
    /// only on success.
    /// </summary>
    public void UseSafeHelmet()
    {
        if (Master.gameState == GameState.run && !PropManager.self.isHelmet)
        {
            if (PlayerData.self.isGuide)
            {
                PropManager.self.isHelmet = true;
                PlayerData.self.UseItem(ItemType.Helmet, 1);
            }
            else
            {
                if (PropManager.self.UseSafeHelmet())
                    AchievementManager.self.useItem();
                else { }
            }
            UpdateIcon();
        }
    }

    /// <summary>
    /// Same as UseSafeHelmet but goes through PropManager's double-touch variant.
    /// </summary>
    public void UseSafeHelmetByDoubleTouch()
    {
        if (Master.gameState == GameState.run && !PropManager.self.isHelmet)
        {
            if (PlayerData.self.isGuide)
            {
                PropManager.self.isHelmet = true;
                PlayerData.self.UseItem(ItemType.Helmet, 1);
            }
            else
            {
                if (PropManager.self.UseSafeHelmetByDoubleTouch())
                    AchievementManager.self.useItem();
                else { }
            }
            UpdateIcon();
        }
    }

    /// <summary>
    /// Hides the magnet hint whether or not PropManager manages to start a magnet; the achievement
    /// counts only on success.
    /// </summary>
    public void UseMagnet()
    {
        if (Master.gameState == GameState.run)
        {
            if (PropManager.self.UseMegnet())
            {
                useMagnetHint.SetActive(false);
                AchievementManager.self.useItem();
            }
            else
            {
                useMagnetHint.SetActive(false);
            }
            UpdateIcon();
        }
    }

    /// <summary>
    /// Spends one double-coin prop from stock during a run, subject to a per-run cap. With no stock
    /// left, the run is suspended and the prop shop opens.
    /// </summary>
    public void UseDoubleCoin()
    {
        if (Master.gameState == GameState.run)
        {
            if (PropManager.self.GetPropNum(PropType.DoubleCoinInRun) > 0)
            {
                // In rank-PK mode the cap is Rank360PropInfo's remaining use count, and this
                // branch does not report an achievement.
                if (PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel == true)
                {
                    if (Rank360PropInfo.self.havePlaytimeDoubleCoinTime <= 0)
                    {
                        UIManager.self.showAlertTip("双倍金币每局限制使用10次", 3.3f);
                    }
                    else
                    {
                        Rank360PropInfo.self.havePlaytimeDoubleCoinTime--;
                        PlayerData.self.useDoubleCoinNum++;
                        PropManager.self.AddPropNum(PropType.DoubleCoinInRun, -1);
                        PlayerData.self.UseItem(ItemType.DoubleCoin, 1);
                        PropManager.self.StartPlayTimeDoubleCoin();
                        PlatformSDKManager.instance.useItem((int)ItemType.DoubleCoin);
                        UpdateIcon();
                    }
                }
                else
                {
                    // Elsewhere the cap is 1000 uses, or 20 in a competition; e.g. in a
                    // competition with 20 already used, only the limit tip appears and nothing is
                    // spent.
                    int maxTimes = 1000;
                    if (PlatformSDKManager.instance.aldeniaSdk.isjoinComptition == true)
                        maxTimes = 20;

                    if (PlayerData.self.useDoubleCoinNum >= maxTimes)
                    {
                        UIManager.self.showAlertTip("此道具每局限制使用{x}次".Replace("{x}", "" + maxTimes), 3.3f);
                    }
                    else
                    {
                        PlayerData.self.useDoubleCoinNum++;
                        Debug.Log("UseDoubleCoin1:" + PropManager.self.GetPropNum(PropType.DoubleCoinInRun));
                        PropManager.self.AddPropNum(PropType.DoubleCoinInRun, -1);
                        PlayerData.self.UseItem(ItemType.DoubleCoin, 1);
                        PropManager.self.StartPlayTimeDoubleCoin();
                        PlatformSDKManager.instance.useItem((int)ItemType.DoubleCoin);
                        UpdateIcon();
                        AchievementManager.self.useItem();
                    }
                }
            }
            else
            {
                // The previous state is saved and the game is set to none so the run stops while
                // the shop is open.
                Master.preGameState = Master.gameState;
                Master.gameState = GameState.none;
                PlayerData.self.openPropShop();
            }
        }
    }

    /// <summary>
    /// Pauses the run and hides the HUD without opening the pause menu, and unlike OnPause it also
    /// works during the guide.
    /// </summary>
    public void SetGamePause()
    {
        if (!UIManager.self.StartGameUI.activeSelf && Master.gameState == GameState.run)
        {
            PlatformSDKManager.instance.channelSDK.onGamePause();
            MusicManager.self.PauseBackMusic();
            Master.gameState = GameState.none;
            UIManager.self.ShowPanel(UIManager.self.GameRunUI, false);
        }
    }

    /// <summary>
    /// Ignored during the guide. Otherwise it pauses only when the start screen is hidden and the
    /// game is running, then swaps the HUD for the pause menu.
    /// </summary>
    void OnPause()
    {
        if (PlayerData.self.isGuide)
            return;
        if (!UIManager.self.StartGameUI.activeSelf && Master.gameState == GameState.run)
        {
            PlatformSDKManager.instance.channelSDK.onGamePause();
            MusicManager.self.PauseBackMusic();
            Master.gameState = GameState.none;

            UIManager.self.ShowPanel(UIManager.self.GameRunUI, false);
            UIManager.self.ShowPanel(UIManager.self.PauseUI, true);
        }
    }

    /// <summary>
    /// Restarts every scale tween under the coin label for a bump effect; PlayScoreAni does the
    /// same for the score label.
    /// </summary>
    public void PlayCoinAni()
    {
        TweenScale[] tweener = coin.GetComponentsInChildren<TweenScale>();
        foreach (TweenScale ts in tweener)
        {
            ts.ResetToBeginning();
            ts.enabled = true;
        }
    }

    public void PlayScoreAni()
    {
        TweenScale[] tweener = score.GetComponentsInChildren<TweenScale>();
        foreach (TweenScale ts in tweener)
        {
            ts.ResetToBeginning();
            ts.enabled = true;
        }
    }

    /// <summary>
    /// Reuses the fairy box flight. A coroutine cannot start on an inactive object, so nothing
    /// plays while the HUD is hidden.
    /// </summary>
    public void PlayBoxAni()
    {
        if (gameObject.activeSelf)
        {
            StopCoroutine("MoveToBoxSprite");
            StartCoroutine("MoveToBoxSprite");
        }
    }


    //-------------Fiary Box Drop-------
    bool isFairyBoxDropable = true;

    //第一次等待时间
    float waitMinTime = 20;
    /// <summary>
    /// Seconds to wait before the next fairy box drop; waitMinTime plus the int Random.Range(1, 60)
    /// gives 21 to 79 seconds.
    /// </summary>
    float needWaitTime;
    float waitTime = 0;

    void InitFiaryBoxDropData()
    {
        if (!FairyManager.self.isBoxDrop)
            return;
        isFairyBoxDropable = true;
        needWaitTime = waitMinTime + Random.Range(1, 60);
        waitTime = 0;
    }

    /// <summary>
    /// While fairy box drops are enabled, accumulates time and triggers a drop when the wait is
    /// exceeded, then rolls a new random wait.
    /// </summary>
    void UpdateFairyBoxDrop()
    {
        if (!FairyManager.self.isBoxDrop)
            return;
        waitTime += Time.deltaTime;
        if (waitTime > needWaitTime)
        {
            FairyBoxDropPuzzle();
            waitTime = 0;
            needWaitTime = waitMinTime + Random.Range(1, 60);
        }
    }

    void FairyBoxDropPuzzle()
    {
        // A drop is skipped if a piece is still flying, but the timer has already restarted, so
        // the next chance comes a full new wait later.
        if (isFairyBoxDropable)
        {
            if (gameObject.activeSelf)
            {
                StopCoroutine("MoveToBoxSprite");
                StartCoroutine("MoveToBoxSprite");
            }
        }
    }

    /// <summary>
    /// Moves the puzzle piece in world space by 2.5×deltaTime of the gap each frame until it is
    /// within 0.08 units of the box icon. It then pulses the icon, parks the piece at its start
    /// position and adds one box.
    /// </summary>
    IEnumerator MoveToBoxSprite()
    {
        isFairyBoxDropable = false;
        puzzle.SetActive(true);


        while ((Vector3.Distance(puzzle.transform.position, boxSprite.transform.position)) > 0.08f)
        {
            puzzle.transform.position = Vector3.Lerp(puzzle.transform.position, boxSprite.transform.position, Time.deltaTime * 2.5f);
            yield return 1;
        }

        TweenScale[] tweens = boxSprite.GetComponentsInChildren<TweenScale>();
        foreach (TweenScale ui in tweens )
        {
            ui.ResetToBeginning();
            ui.enabled = true;
        }

        puzzle.SetActive(false);
        puzzle.transform.localPosition = new Vector3(59.97519f, -31.19247f, 0);
        isFairyBoxDropable = true;
        ItemDropMgr.AddBox();
	}

    /// <summary>
    /// The coroutine is started by name with no argument, so the jewel type is passed through the
    /// mType field.
    /// </summary>
    public void PlayJewelAni(JewelType type)
    {
        if (gameObject.activeSelf)
        {
            mType = type;
            StopCoroutine("JewelMoveToBoxSprite");
            StartCoroutine("JewelMoveToBoxSprite");
        }
    }

    /// <summary>
    /// Flies the jewel icon with the type's picture to the daily-task panel, then parks it and
    /// lights up that type's fragment slot.
    /// </summary>
    IEnumerator JewelMoveToBoxSprite()
    {

        jewelItem.SetActive(true);
        UITexture tx = jewelItem.GetComponent<UITexture>();
        tx.mainTexture = JewelManager.instance.GetJewelPic(mType);
        while ((Vector3.Distance(jewelItem.transform.position, EverydayTask.transform.position)) > 0.08f)
        {
            jewelItem.transform.position = Vector3.Lerp(jewelItem.transform.position, EverydayTask.transform.position, Time.deltaTime * 2.5f);
            yield return 1;
        }

        jewelItem.SetActive(false);
        jewelItem.transform.localPosition = new Vector3(59.97519f, -31.19247f, 0);
        GetEverydayTaskFragment((int)mType);

    }

    JewelType mType;

    public GameObject moveItemsPrefab;
    public Transform itemsParent;

    /// <summary>
    /// Indexed by pickup type minus 1; type 4 is the red envelope.
    /// </summary>
    string[] itemSpriteNames = { "caomei", "putao", "muer", "hongbao" };
    /// <summary>
    /// Each spawned item is added here, but DeleteMoveItems finds items by name rather than through
    /// this list.
    /// </summary>
    List<GameObject> moveitemList = new List<GameObject>();

    // 果实获得后回到相应的分数显示UI处播发加载动画 （ type 1是草莓 2是葡萄 3是蓝莓 ）
    public void PlayGetScoreItem(int type)
    {
        GameObject go = Instantiate(moveItemsPrefab) as GameObject;
        go.transform.parent = itemsParent;
        // DeleteMoveItems looks for this name when it clears items.
        go.name = "moveItem";
        go.transform.localScale = new Vector3(1, 1, 1);

        GameMoveItem moveItem = go.GetComponent<GameMoveItem>();
        moveitemList.Add(go);
        moveItem.StatMove(type);

        //游戏暂停不播此动画
        if(gameObject.activeSelf)
        {
            ShowScore(type);
        }
    }

    IEnumerator ScoreItemMove(int type)
    {
        scoreItem.SetActive(true);
        UISprite pic = scoreItem.GetComponent<UISprite>();
        pic.spriteName = itemSpriteNames[type - 1];
        //红包
        if (type == 4)
        {

            while ((Vector3.Distance(scoreItem.transform.position, hongbaodesTrans.position)) > 0.08f)
            {
                scoreItem.transform.position = Vector3.Lerp(scoreItem.transform.position, hongbaodesTrans.position, Time.deltaTime * 2.5f);
                yield return 1;
            }
        }
        else
        {
            while ((Vector3.Distance(scoreItem.transform.position, desTrans.position)) > 0.08f)
            {
                scoreItem.transform.position = Vector3.Lerp(scoreItem.transform.position, desTrans.position, Time.deltaTime * 2.5f);
                yield return 1;
            }
        }

        

        scoreItem.SetActive(false);
        scoreItem.transform.localPosition = new Vector3(59.97519f, -31.19247f, 0);
    }

    public GameObject scoreItem;
    public Transform desTrans;
    public Transform hongbaodesTrans;

    /// <summary>
    /// Points shown for each pickup, indexed by type minus 1 in ShowScore.
    /// </summary>
    public int[] scores = new int[3];

    //跳转到分数
    public void ShowScore(int type)
    {
        int score = scores[type - 1];

        showScore.gameObject.SetActive(true);
        UILabel label = showScore.GetComponent<UILabel>();

        if (type == 4)
        {
            label.text = "红包 +" + score;
        }
        else
        {
            label.text = "+" + score;
        }
        TweenAlpha tweenAlpha = showScore.gameObject.GetComponent<TweenAlpha>();
        tweenAlpha.ResetToBeginning();
        tweenAlpha.Play();
        // Clearing before adding keeps repeated pickups from stacking several AfterTwAlpha
        // handlers on the same tween.
        tweenAlpha.onFinished.Clear();
        tweenAlpha.onFinished.Add(new EventDelegate(AfterTwAlpha));
    }

    public void AfterTwAlpha()
    {
        showScore.SetActive(false);
    }

    public TweenAlpha mTweenAlpha;
    public GameObject showScore;

    public GameObject helmetHint;

    #region magnethint

    public GameObject useMagnetHint;

    public void StartMagnetHint(float time)
    {
        StartCoroutine(ShowMagnetHint(time));
    }

    /// <summary>
    /// Shows the magnet hint with its scale tween for the given seconds, then calls
    /// SetMagnetNormal; UseMagnet may hide the hint earlier.
    /// </summary>
    IEnumerator ShowMagnetHint(float time)
    {
        useMagnetHint.SetActive(true);

        mTweenScale.enabled = true;
        mTweenScale.ResetToBeginning();
        mTweenScale.PlayForward();
        yield return new WaitForSeconds(time);
        SetMagnetNormal();
    }

    public void SetMagnetNormal()
    {
        useMagnetHint.SetActive(false);

        // The tween is disabled and the scale is set back to 1, since stopping the tween leaves
        // whatever scale it had reached.
        mTweenScale.enabled = false;
        mTweenScale.gameObject.transform.localScale= new Vector3(1,1,1);
    }
    #endregion

    /// <summary>
    /// Shows the guide's helmet hint and replays its fade from the start; StopGuideHelmetHint hides
    /// it.
    /// </summary>
    public void ShowGuideHelmetHint()
    {
        helmetHint.SetActive(true);

        mTweenAlpha.enabled = true;
        mTweenAlpha.ResetToBeginning();
        mTweenAlpha.PlayForward();
    }

    public void StopGuideHelmetHint()
    {
        helmetHint.SetActive(false);
    }
}
