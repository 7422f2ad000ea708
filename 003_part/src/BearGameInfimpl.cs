/*
 * Implements BearGameInf by forwarding each call to the game's singletons: PropManager,
 * PlayerData, RoleManager, FairyManager, UIManager, GameRunUI, the platform SDK manager and
 * others. Callers reach game state only through this class. Most members are one-line reads,
 * writes or forwards. The few with logic decide which panel follows a death, load the model of the
 * first visible fairy pet, build death-relay data and handle the shoe bound to the current role. A
 * death runs through ShowPreDieUI first, which either opens the new resurrection panel or falls
 * through to ShowDieUI.
 */
using UnityEngine;

public class BearGameInfimpl : BearGameInf {

    public void DefeatBoss()
    {
        AchievementManager.self.defeatBoss();
    }

    public bool InitFairy(LoadModelCallback _callback)
    {
        // Pets are scanned in index order, and only the first visible one is used. Pet index i
        // maps to egg id i + 1, so index 0 looks up egg "1".
        for (int i = 0; i < FairyManager.self.pets.Length; i++)
        {
            if (FairyManager.self.getPetVisible(i))
            {
                PetEggNode petEggNode = PetEggManager.GetInstance().GetPetEgg((i + 1).ToString());
                // Stored before the load starts, so curGamePetEgg already names the egg while its
                // model is still loading.
                FairyManager.self.curGamePetEgg = petEggNode;
                
                // Each call creates a fresh GameObject to host the NetLoader. _callback goes
                // straight to getModel, and true is returned without waiting for the load to
                // finish.
                GameObject go = new GameObject();
                go.AddComponent<NetLoader>();
                go.GetComponent<NetLoader>().getModel(petEggNode.petModelId, petEggNode.petVersion, _callback);
                return true;
            }
        }
        // With no visible pet, nothing is loaded and _callback is handed to no loader.
        return false;
    }

    public bool PauseUIActiveSelf()
    {
        return UIManager.self.PauseUI.activeSelf;
    }


    public bool IsHelmet()
    {
        return PropManager.self.isHelmet;
    }

    public bool IsFairyHelmet()
    {
        return FairyManager.self.isFairyHelmet;
    }

    public void GuideUIHide()
    {
        GuideUI.self.Hide();
    }

    public void GuideUIShow(Gesture gesture)
    {
        GuideUI.self.Show(gesture);
    }

    public void GuideUISetData(int type, int targetPath)
    {
        GuideUI.self.SetData(type, targetPath);
    }

    public bool IsGuide()
    {
        return PlayerData.self.isGuide;
    }

    public bool IsDoubleCoin()
    {
        return PropManager.self.isDoubleCoin;
    }

    public bool IsPlaytimeDoubleCoin()
    {
        return PropManager.self.isPlaytimeDoubleCoin;
    }

    public bool IsMagnet()
    {
        return PropManager.self.isMagnet;
    }

    public float GetPropTime()
    {
        return PropManager.self.GetPropTime();
    }

    public void StartDoubleCoin()
    {
        PropManager.self.StartDoubleCoin();
    }

    public void StartFlyer()
    {
        PropManager.self.StartFlyer();
    }

    public void CollectProp(PropType propType)
    {
        PropManager.self.CollectProp(propType);
    }

    public void PlayScoreAni()
    {
        GameRunUI.self.PlayScoreAni();
    }

    public void AddLotteryNum(int num)
    {
        PlayerData.self.AddLotteryNum(num);
    }

    public void AttackObstacle(ItemType itemType)
    {
        PlayerData.self.AttackObstacle(itemType);
    }

    public void KickAnimal()
    {
        AchievementManager.self.kickAnimal();
    }

    public void PlayBoxAni()
    {
        GameRunUI.self.PlayBoxAni();
    }

    public void AddSlideObstacle()
    {
        PlayerData.self.AddSlideObstacle();
    }

    public void DestroyHelmet()
    {
        PropManager.self.DestroyHelmet();
    }

    public void LoadSceneAsset()
    {
        Debug.Log("LoadSceneAsset__Over");
        // The SDK manager is started with null as its first argument and
        // PlayerData.self.opendGameCenter as its MCallback.
        PlatformSDKManager.instance.initSDKManager(null, new PlatformSDKManager.MCallback(PlayerData.self.opendGameCenter));
    }

    public void ShowMainUI()
    {
        UIManager.self.ShowPanel(UIManager.self.MainUI, true);
    }

    public void ScenePassed(int themeId)
    {
        PlatformSDKManager.instance.aldeniaSdk.scenePassed(themeId);
    }

    public GameObject CreateRole()
    {
        return RoleManager.self.CreateRole();
    }

    public int GetRoleId()
    {
        return RoleManager.self.roleId;
    }

    public void ShowGameRunUI()
    {
        UIManager.self.ShowPanel(UIManager.self.GameRunUI, true);
    }

    public void InitGameRunUIData()
    {
        GameRunUI.self.initData();
    }

    public bool IsMonkeyKing()
    {
        return RoleManager.self.isMonkeyKing();
    }

    public int GetCurLife()
    {
        // Lives are kept per role: CurLifes is indexed by the current roleId, and AddCurRoleLife
        // increments the same slot.
        return RoleManager.self.CurLifes[RoleManager.self.roleId];
    }

    public void AddCurRoleLife()
    {
        ++RoleManager.self.CurLifes[RoleManager.self.roleId];
    }

    public void playPathTween(Transform trans)
    {
        // Needs a Path_tween component on trans. startPathDuration is always called with 1.
        trans.GetComponent<Path_tween>().startPathDuration(1);
    }

    public int GetCurLevel()
    {
        return RoleManager.self.GetRoleLevel(RoleManager.self.roleId);
    }

    public void SetAwardDis(int awardDis)
    {
        PlayerData.self.awardDis = awardDis;
    }

    public void SetSingleSurvivalCount(int singleSurvivalCount)
    {
        PlayerData.self.singleSurvivalCount = singleSurvivalCount;
    }

    public void LevelInit()
    {
        ItemDropMgr.LevelInit();
    }

    public void ResetPlayInfo()
    {
        PlatformSDKManager.instance.resetPlayInfo();
    }

    public void DisableAll()
    {
        PropManager.self.DisableAll();
    }

    public void AddDeadNum()
    {
        PlayerData.self.AddDeadNum();
    }

    public bool IsSurrection()
    {
        return FairyManager.self.isSurrection;
    }

    public void OnSusuivalSuccuss()
    {
        PlayerData.self.onSusuivalSuccuss();
    }

    public void ShowPreDieUI(bool isShowCount=false)
    {
        // Reset on every call, so the flag reflects only this death. It becomes true only when the
        // SDK enables click resurrection and the stored isClickChargeDrawed value (default 0) is
        // not 1.
        GameManager.self.isShowNewResurrectionUI = false;
        if(PlatformSDKManager.instance.aldeniaSdk.isOpenClickResurrection){
            if(PlayerUtils.GetInt("isClickChargeDrawed",0) != 1){
                GameManager.self.isShowNewResurrectionUI = true;
            }
        }

        // The new resurrection panel needs all three conditions: the flag above, more than one
        // life left for the current role, and the SDK's IsShowDeadGiftBox for the current
        // newReeurrectionTimes. A role with exactly 1 life falls through to the else branch.
        // GameRunUI is hidden before the panel opens.
        if(GameManager.self.isShowNewResurrectionUI && RoleManager.self.CurLifes[RoleManager.self.roleId] > 1 && PlatformSDKManager.instance.aldeniaSdk.IsShowDeadGiftBox(GameManager.self.newReeurrectionTimes))
        {
            UIManager.self.ShowPanel(UIManager.self.GameRunUI, false);
            UIManager.self.ShowPanel(UIManager.self.NewResurrectionUI, true);

        }else{

            // Every other case takes the regular death flow, with isShowCount passed on.
            ShowDieUI(isShowCount);
        }   
    }

    public void ShowDieUI(bool isShowCount=false)
    {

        Debug.Log("-------ShowDieUI---------------------Start------------");
        // The run panel is hidden first on every path, and then exactly one result panel is shown.
        UIManager.self.ShowPanel(UIManager.self.GameRunUI, false);
        // In the SDK's rank PK mode, remaining revive time opens the resurrection panel. With none
        // left, control drops to ScoreCountUI at the end.
        if(PlatformSDKManager.instance.aldeniaSdk.is360RankPkModel)
        {
            Debug.Log("------------360RankPkModel-----------");
            if (Rank360PropInfo.self.haveReviveTime > 0)
            {
                Debug.Log("-------Rank360-----------RescurrectionUI--------");
                UIManager.self.ShowPanel(UIManager.self.RescurrectionUI, true);
                return;
            }
        }
        else
        {
            // Every competition path returns early, so ScoreCountUI is never shown in competition.
            // isShowCount forces the count panel. Otherwise a singleSurvivalCount below 10 offers
            // resurrection, and 10 or more shows the count panel.
            if(PlatformSDKManager.instance.aldeniaSdk.isjoinComptition)
            {
                Debug.Log("------------comptition-----------");
                if(isShowCount)
                {
                    Debug.Log("------------CompetitionCountUI Show  -----------");
                    UIManager.self.ShowPanel(UIManager.self.competitionCountUI, true);
                    return;
                }
                if(PlayerData.self.singleSurvivalCount < 10)
                {
                    Debug.Log("------------competition  RescurrectionUI Show-----------");
                    UIManager.self.ShowPanel(UIManager.self.RescurrectionUI, true);
                }
                else
                {
                    Debug.Log("------------else  competitionCountUI Show-----------");
   
                    UIManager.self.ShowPanel(UIManager.self.competitionCountUI, true);
                }
                return;
            }
            else if (PlayerData.self.singleSurvivalCount <= 30)
            {
                // Outside both modes the threshold is inclusive: a singleSurvivalCount of 30 still
                // offers resurrection, while 31 goes on to ScoreCountUI.
                UIManager.self.ShowPanel(UIManager.self.RescurrectionUI, true);
                return;
            }
        }
        Debug.Log("-------------ScoreCountUI  Show-------------");
        // Reached in rank PK mode without revive time, and in normal mode above 30 survivals.
        UIManager.self.ShowPanel(UIManager.self.ScoreCountUI, true);
    }

    

    public void ResumeGame()
    {
        GameManager.self.ResumeGame();
    }

    public void AddSusuivalCount()
    {
    }

    public void StartMagnet()
    {
        PropManager.self.StartMagnet();
        // Unlike the other prop starts here, the magnet also shows its progress bar on the run
        // panel.
        GameRunUI.self.ShowPropProgress(PropType.Magnet);
    }

    public void OnHurt()
    {
        GameRunUI.self.onHurt();
    }

    public void SetIsGuideValue(bool isGuide)
    {
        PlayerData.self.isGuide = isGuide;
    }

    public void ShowPanelGuideUI()
    {
        UIManager.self.ShowPanel(UIManager.self.GuideUI, true);
    }

    public void ShowStartGameUI()
    {
        Debug.Log("ShowStartGameUI  interface-------------------------------");
        UIManager.self.ShowStartGameUI();
    }

    public bool IsDropBox()
    {
        return ItemDropMgr.IsDropBox();
    }

    public GameObject GetSkill(string _skillTag)
    {
        // _skillTag is not read. Each call adds a new empty scene object named "obj".
        return new GameObject("obj");
    }

    public bool IsCreatePuzzle()
    {
        return PuzzleManager.self.isCreatePuzzle();
    }

    public void GetProp(PropType type)
    {
        PropManager.self.GetProp(type);
    }

    public bool IsChangeBody()
    {
        // Reads the level of egg "7" and compares it after adding 1. For example, level 2 with
        // horseChangeLevel 3 gives 3 >= 3, so the result is true.
        return PetEggManager.GetInstance().GetPetEgg("7").level + 1 >= FairyManager.self.horseChangeLevel;
    }

    public void SetGameDistances()
    {
        // The distance comes from BearUIManager's mInf and is floored before it is stored, so
        // 123.9 is saved as 123.
        PlayerData.self.SetGameDistances(Mathf.FloorToInt(BearUIManager.getInstance().mInf.GetGameDistance()));
    }

    public void showLimitTime(float time)
    {
        // Does nothing when no GameRunUI instance exists.
        if (GameRunUI.self != null) GameRunUI.self.showLimitTime(time);
    }

    public bool isJoinCompetition()
    {
        return PlatformSDKManager.instance.aldeniaSdk.isjoinComptition;
    }

    public void activtyActivity()
    {
        Debug.Log("activtyActivity");
        // The run is paused before RewardUI opens, and GameManager.ResumeGame is handed over as
        // its callback.
        GameRunUI.self.SetGamePause();
        RewardUI.Show(ShowUIType.FromGameRun,new CallBack_Void(GameManager.self.ResumeGame));
    }

    public DeathRelayData getDeathRelayData()
    {
        DeathRelayData deathRelayData = new DeathRelayData();
        // relayRoleId is filled in either way. relayModel is created only when a relay is possible
        // and otherwise keeps its default.
        deathRelayData.isCanRelay = DeathRelayManager.instance.IsCanDeathRelay();
        deathRelayData.relayRoleId = DeathRelayManager.instance.GetRelayRoleID();
        if (deathRelayData.isCanRelay)
        {
             deathRelayData.relayModel = RoleManager.self.CreateRelayRole();
        }
        return deathRelayData;
    }

    public void ShowMagnetHint()
    {
        // Like the helmet and score-item calls below, this does nothing while GameRunUI is missing
        // or inactive in the hierarchy. The magnet hint runs for 3 seconds.
        if (GameRunUI.self != null && GameRunUI.self.gameObject.activeInHierarchy)
        {
            GameRunUI.self.StartMagnetHint(3f);
        }
    }

    public void ShowHelmetHint()
    {
        if (GameRunUI.self != null && GameRunUI.self.gameObject.activeInHierarchy)
        {
            GameRunUI.self.ShowGuideHelmetHint();
        } 
    }

    public void StopHelmetHint()
    {
        if (GameRunUI.self != null && GameRunUI.self.gameObject.activeInHierarchy)
        {
            GameRunUI.self.StopGuideHelmetHint();
        } 
    }

    public void UseHelmetProp()
    {
        if (GameRunUI.self != null && GameRunUI.self.gameObject.activeInHierarchy)
        {
            GameRunUI.self.UseSafeHelmetByDoubleTouch();
        } 
    }

    //低分引导使用的高分吸引物
    public void GetHighScoreItem(int type)
    {
        Debug.Log("get high score item   :" + type);
        if (GameRunUI.self != null && GameRunUI.self.gameObject.activeInHierarchy)
        {
            GameRunUI.self.PlayGetScoreItem(type);
        } 
    }

    public void AddPlayerRedEnvelope(int count)
    {
        PlayerData.self.AddRedEnvelope(count);
    }

    public bool IsCompetitionMode()
    {
        // Reads the same SDK flag as isJoinCompetition and IsCompetitionMode2.
        return PlatformSDKManager.instance.aldeniaSdk.isjoinComptition;
    }

    /// <summary>
    /// The shoe bound to the current role is unlocked. A role without a shoe has none to show.
    /// </summary>
    public bool IsShoesUnlock()
    {
        ShoesItem item = ShoesUI.GetShoesItemByBindId(RoleManager.self.roleId);
        // Returns false at once on a missing item, so a role without a bound shoe reports its shoe
        // as locked.
        return item != null && PlayerData.self.IsShoesUnlock(item.id);
    }

    /// <summary>
    /// Shows or hides the shoe model that a role model carries as its child named
    /// PlayerData.transShoesName.
    /// </summary>
    public void SetShoesShowAndHide(GameObject role, bool isShow)
    {
        if (role == null)
            return;
        Transform shoes = role.transform.Find(PlayerData.transShoesName);
        if (shoes != null)
        {
            shoes.gameObject.SetActive(isShow);
        }
    }

    /// <summary>
    /// Creates the running effect of the current role's shoe from its config (effectPath +
    /// effectName under Resources). A role without a shoe gets an empty holder.
    /// </summary>
    public GameObject GenerateShoeEffect()
    {
        ShoesItem item = ShoesUI.GetShoesItemByBindId(RoleManager.self.roleId);
        if (item == null)
        {
            return new GameObject("ShoesEffect");
        }
        // The Resources path is plain string concatenation, so effectPath has to carry its own
        // trailing separator.
        return PlayerData.Generate(item.effectPath + item.effectName);
    }

    /// <summary>
    /// The shoe picked up on the road: its voice and a tip with its name and description.
    /// </summary>
    public void GetShoesShowTip()
    {
        ShoesItem item = ShoesUI.GetShoesItemByBindId(RoleManager.self.roleId);
        if (item == null)
            return;
        MusicManager.self.PlayShoesTipMusic(item.id);
        // The tip joins name and description with a full-width colon and stays for 3.3 seconds.
        // The voice is chosen by the shoe id.
        UIManager.self.showAlertTip(item.name + "：" + item.desc, 3.3f);
    }

    /// <summary>
    /// Remembers the shoe tried on in this run, so the role screen can offer it afterwards.
    /// </summary>
    public void SetShoesInGameId()
    {
        ShoesItem item = ShoesUI.GetShoesItemByBindId(RoleManager.self.roleId);
        // Started from the prop shop before the role screen was ever shown: no role screen to offer it.
        if (item != null && RoleUI.self != null)
        {
            RoleUI.self.getShoeInGameId = item.id;
        }
    }

    /// <summary>
    /// True once per role while its shoe is locked: the first call marks the shoe as shown
    /// (PlayerData.PlayerPrefs_ShoesShowOnce + roleId = 1), so the road places a single pickup.
    /// </summary>
    public bool IsCurShoesCanShowOnce()
    {
        int roleId = RoleManager.self.roleId;
        ShoesItem item = ShoesUI.GetShoesItemByBindId(roleId);
        if (item == null || PlayerData.self.IsShoesUnlock(item.id))
            return false;
        // The flag is per role, not per shoe. The key is the prefix followed by the roleId, so
        // roleId 3 appends "3".
        string key = PlayerData.PlayerPrefs_ShoesShowOnce + roleId;
        if (PlayerPrefs.GetInt(key, 0) == 1)
            return false;
        // Written before returning true, so a second call for the same role returns false even
        // while the shoe is still locked.
        PlayerPrefs.SetInt(key, 1);
        return true;
    }

    public bool IsCompetitionMode2()
    {
        return PlatformSDKManager.instance.aldeniaSdk.isjoinComptition;
    }

}
