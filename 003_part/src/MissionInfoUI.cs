/*
 * Displays the current set of three missions with its award, and moves to the next set once all
 * three are complete. OnEnable takes curMission from MissionManager, runs CheckAllMission, redraws
 * the award icon and rows through Reset, then calls CheckMission. JumpMission completes one row
 * directly and rechecks. When all three are done, GetAward grants the award, advances
 * MissionManager and a second later starts ChangeMissions, which animates the rows out and back in
 * with the new set. curMission is reread from MissionManager at each stage.
 */
using UnityEngine;
using System.Collections;

public class MissionInfoUI : MonoBehaviour {

    [SerializeField]
    private MissionList curMission;
    public UISprite awardIcon;
    public UILabel awardDetail;

    public UILabel name;
    public GameObject mission1, mission2, mission3;

    /// <summary>
    /// True once all three missions report isComplete; set by CheckMission.
    /// </summary>
    bool allComplete;
   
	// Use this for initialization
	void Start () {
        
	}

    void OnEnable()
    {
        curMission = MissionManager.self.curMission;
        // CheckAllMission runs before Reset so the rows reflect its result.
        MissionManager.self.CheckAllMission();
        Reset();
        CheckMission();
    }

    void Reset()
    {
        Debug.LogWarning("MissionInfo GUI Reset");
        curMission = MissionManager.self.curMission;
        // awardType is 1-based against ItemIcons: awardType 1 picks index 0.
        awardIcon.spriteName = MissionManager.ItemIcons[curMission.awardType - 1];
        awardIcon.MakePixelPerfect();
        UpdateMission(mission1,0);
        UpdateMission(mission2,1);
        UpdateMission(mission3,2);
    }

    // Update is called once per frame
    void Update () {
	
	}

    void UpdateMission(GameObject mission, int id)
    {
        // The "acc" child stays visible while the mission is open and is hidden once it is
        // complete.
        GameObject isComplete = mission.transform.FindChild("acc").gameObject;
        MissionInfo info = curMission.missions[id];
        if (info.isComplete)
        {
            isComplete.SetActiveRecursively(false);
        }
        else
        {
            isComplete.SetActiveRecursively(true);
        }
        UILabel detail = mission.transform.FindChild("detail2").GetComponent<UILabel>();
        detail.MarkAsChanged();
        detail.text = info.detail;
        // Each type appends "(progress/quantity)": a completed mission shows quantity over itself,
        // otherwise live progress comes from the matching manager, e.g. 3 items used of 5 gives
        // "(3/5)".
        if (info.type == MissionType.UseItem)
        {
            if (info.isComplete)
            {
                detail.text += "(" + info.quantity + "/" + info.quantity + ")";
            }
            else
            {
                // targetId is cast to ItemType to pick which item's counter is read.
                detail.text += "(" + PlayerData.self.GetItemUsed((ItemType)info.targetId) + "/" + info.quantity + ")";
            }
        }
        else if (info.type == MissionType.BuyItem)
        {
            if (info.isComplete)
            {
                detail.text += "(" + info.quantity + "/" + info.quantity + ")";
            }
            else
            {
                detail.text += "(" + PlayerData.self.GetBuyItemNum((ItemType)info.targetId) + "/" + info.quantity + ")";
            }
        }
        else if (info.type == MissionType.AttackObstacle)
        {
            if (info.isComplete)
            {
                detail.text += "(" + info.quantity + "/" + info.quantity + ")";
            }
            else
            {
                detail.text += "(" + PlayerData.self.GetAttackObstacle((ItemType)info.targetId) + "/" + info.quantity + ")";
            }
        }
        else if (info.type == MissionType.PlayTime)
        {
            if (info.isComplete)
            {
                detail.text += "(" + info.quantity + "/" + info.quantity + ")";
            }
            else
            {
                detail.text += "(" + PlayerData.self.GetPlayTime() + "/" + info.quantity + ")";
            }
        }
        else if (info.type == MissionType.CollectProp)
        {
            if (info.isComplete)
            {
                detail.text += "(" + info.quantity + "/" + info.quantity + ")";
            }
            else
            {
                detail.text += "(" + PropManager.self.GetPropNum((ItemType)info.targetId) + "/" + info.quantity + ")";
            }
        }
        else if (info.type == MissionType.SlideObstacle)
        {
            if (info.isComplete)
            {
                detail.text += "(" + info.quantity + "/" + info.quantity + ")";
            }
            else
            {
                detail.text += "(" + PlayerData.self.GetSlideObstacle() + "/" + info.quantity + ")";
            }
        }
        else if (info.type == MissionType.DefeatBoss)
        {
            if (info.isComplete)
            {
                detail.text += "(" + info.quantity + "/" + info.quantity + ")";
            }
            else
            {
                detail.text += "(" + PlayerData.self.GetDefeatBoss() + "/" + info.quantity + ")";
            }
        }
        else if (info.type == MissionType.OwnedRoles)
        {
            if (info.isComplete)
            {
                detail.text += "(" + info.quantity + "/" + info.quantity + ")";
            }
            else
            {
                detail.text += "(" + RoleManager.self.GetRoleUnloack() + "/" + info.quantity + ")";
            }
        }
        else if (info.type == MissionType.Lottery)
        {
            if (info.isComplete)
            {
                detail.text += "(" + info.quantity + "/" + info.quantity + ")";
            }
            else
            {
                detail.text += "(" + PlayerData.self.GetLotteryNum() + "/" + info.quantity + ")";
            }
        }
    }
    void JumpMission(GameObject obj)
    {
        Debug.Log(obj.transform.parent.name);
        Debug.Log("Missioin".Length);
        // The row's parent is named "Mission" plus a 1-based number: "Mission2" yields id 2, which
        // maps to missions[1].
        int id = int.Parse(obj.transform.parent.name.Substring("Mission".Length));
        Debug.Log("Complete Mission id: " + id);
        MissionManager.self.CompleteMission(curMission.missions[id-1]);
        // All three rows are redrawn after the completion, then CheckMission may start the award.
        UpdateMission(mission1,0);
        UpdateMission(mission2, 1);
        UpdateMission(mission3, 2);
        CheckMission();
        
    }
    //check weather all mission is complete
    void CheckMission()
    {
        allComplete = curMission.missions[0].isComplete 
            && curMission.missions[1].isComplete 
            && curMission.missions[2].isComplete;
        if (allComplete)
        {
            // Started by name, so the string must match the GetAward method name.
            StartCoroutine("GetAward");
        }
    }
    IEnumerator GetAward()
    {
        // The award is granted before GotoNextMission, while curMission still refers to the
        // finished set.
        PlayerData.self.AddItem((ItemType)curMission.awardType, curMission.awardNum);
        MissionManager.self.GotoNextMission();
        curMission = MissionManager.self.curMission;
        // ChangeMissions starts one second after the award is granted.
        yield return new WaitForSeconds(1);
        StartCoroutine("ChangeMissions");
    }
    IEnumerator ChangeMissions()
    {
        Debug.LogWarning(" Mission UI ChangeMission");
        curMission = MissionManager.self.curMission;
        // Rows are hidden bottom-up, then refilled and shown top-down, 0.2 s apart; the sequence
        // spans seven waits, 1.4 s.
        mission3.SetActiveRecursively(false);

        yield return new WaitForSeconds(0.2f);
        mission2.SetActiveRecursively(false);
        yield return new WaitForSeconds(0.2f);
        mission1.SetActiveRecursively(false);
        yield return new WaitForSeconds(0.2f);
        curMission = MissionManager.self.curMission;
        // Shows the new set's award count, e.g. awardNum 50 gives "x50".
        awardDetail.text = "x" + curMission.awardNum.ToString();
        awardIcon.spriteName = MissionManager.ItemIcons[curMission.awardType - 1];
        yield return new WaitForSeconds(0.2f);
        UpdateMission(mission1, 0);
        mission1.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.2f);
        UpdateMission(mission2, 1);
        mission2.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.2f);
        UpdateMission(mission3,2);
        mission3.SetActiveRecursively(true);
        yield return new WaitForSeconds(0.2f);
    }
}
