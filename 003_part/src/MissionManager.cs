/*
 * Loads mission definitions and mission lists from two text assets, each holding one JSON object
 * per line ended by a carriage return, and tracks which missions of the current list are done.
 * Start must read saved progress first, because loading the definitions marks saved ids as
 * complete. Definitions must also load before lists, which point into them by 1-based id.
 * CheckAllMission compares each unfinished mission's counter with its quantity; completing a
 * mission resets that counter, records its id and saves. GotoNextMission advances to the next list
 * and clears progress.
 */
using System.Text.RegularExpressions;
using UnityEngine;
using System.Collections;
using LitJson;

/// <summary>
/// One mission goal. type selects which counter CheckMission reads, targetId narrows it to an item
/// or obstacle kind, and quantity is the threshold.
/// </summary>
public class MissionInfo
{
	public MissionType type;
	public int id;
	public string name;
	public string detail;
	public int quantity;
	public int itemId;
	public int targetId;

    public bool isComplete=false;
}

/// <summary>
/// A named group of missions with its award fields. The missions array is filled from the
/// comma-separated missionIds in the list file.
/// </summary>
public class MissionList
{
    public int id;
    public string name;

    public int[] missionIds;
    public int awardType;
    public int awardNum;
    public string awardDetail;

    public MissionInfo[] missions;
}
public class MissionManager : MonoBehaviour
{
    public string configPath = "Config";
    public string missionInfoFilename = "missionInfo";
    public string missionListFilename = "missionList";

    public ArrayList totalMissionInfo;
    public ArrayList totalMissionList;

    /// <summary>
    /// 1-based index of the current list, saved under curMissionId.
    /// </summary>
    public int curMissionId;
    public TextAsset missmissionInfoFile;
    public TextAsset missionListFile;

    public static MissionManager self;

    public static string[] ItemIcons = new string[] { "3004", "2", "3", "4", "5", "3002", "3001", "3005", "9", "10", "11", "3003", "3006", "14", "15", "16", "3007" };
    public MissionList curMission;
    
    /// <summary>
    /// Ids of finished missions in the current list, saved as a comma list and cleared when the
    /// next list starts.
    /// </summary>
    private ArrayList completeIds;
    private void Start()
    {
        self = this;
        // ReadData must run before ReadMissionInfoData, which checks completeIds.
        ReadData();
        ReadMissionInfoData();
        ReadMissionListData();
    }

    /// <summary>
    /// 检查所有任务目标
    /// </summary>
    public void CheckAllMission()
    {
       
        // Assumes every list has at least three missions; only indexes 0 to 2 are checked.
        CheckMission(curMission.missions[0]);
        CheckMission(curMission.missions[1]);
        CheckMission(curMission.missions[2]);
    }

    private void ReadMissionInfoData()
    {
        totalMissionInfo = new ArrayList();
        string temp;
        string warehousedata = missmissionInfoFile.text;
        // The loop stops one piece early, which drops the text after the last '\r', so each record
        // line is expected to end with one.
        string[] mission_WareHouse_record = warehousedata.Split('\r');
        for (int i = 0; i < mission_WareHouse_record.Length - 1; i++)
        {
            temp = ((string)(mission_WareHouse_record[i])).ToString();
            JsonData jd = JsonMapper.ToObject(uncode(temp));
            MissionInfo mission = new MissionInfo();
            mission.id = int.Parse(jd["id"].ToString());
            mission.type = (MissionType)(int.Parse(jd["type"].ToString()));
            mission.targetId = int.Parse(jd["targetId"].ToString());
            mission.quantity = int.Parse(jd["quantity"].ToString());
            mission.detail = jd["detail"].ToString();
            if (completeIds.Contains(mission.id)) mission.isComplete = true;
            totalMissionInfo.Add(mission);
        }

    }

    private void ReadMissionListData()
    {
        totalMissionList = new ArrayList();
        string temp;
        string warehousedata =missionListFile.text; 

        string[] mission_WareHouse_record = warehousedata.Split('\r');

        for (int i = 0; i < mission_WareHouse_record.Length - 1; i++)
        {
            temp = mission_WareHouse_record[i];
            JsonData jd = JsonMapper.ToObject(uncode(temp));
            MissionList missionList = new MissionList();
            missionList.id = int.Parse(jd["id"].ToString());
            missionList.name = jd["name"].ToString();
            string ids = jd["missionIds"].ToString();
            string[] idStrs = ids.Split(',');
            missionList.missions = new MissionInfo[idStrs.Length];
            for (int j = 0; j < idStrs.Length; j++)
            {
                // Mission ids are 1-based positions in the info file, so "4,7,9" takes entries 3,
                // 6 and 8. This matches ids only if the info file is ordered by id with no gaps.
                missionList.missions[j] = totalMissionInfo[int.Parse(idStrs[j])-1] as MissionInfo;
            }
            missionList.awardType = int.Parse(jd["awardType"].ToString());
            missionList.awardNum = int.Parse(jd["awardNum"].ToString());
            missionList.awardDetail = jd["awardDetail"].ToString();

            totalMissionList.Add(missionList);
        }
        // curMissionId is 1-based; a saved id past the last list stays on the last list.
        curMission = (MissionList)totalMissionList[Mathf.Min(curMissionId, totalMissionList.Count) - 1];

    }

    /// <summary>
    /// 检查单个任务目标
    /// </summary>
    /// <param name="mission"></param>
    
    private void CheckMission(MissionInfo mission)
    {
        // Finished missions are skipped, so a counter is not checked again after it has been
        // reset.
        if (mission.isComplete) return;
        // Each case completes the mission once its counter reaches quantity; for example,
        // CollectCoin with quantity 500 completes at 500 coins.
        switch (mission.type)
        {
            case MissionType.RunDistance:
                {
                    if (BearUIManager.getInstance().mInf.GetGameDistance() >= mission.quantity)
                        CompleteMission(mission);
                    break;
                }
                
            case MissionType.CollectCoin:
                {
                    if (BearUIManager.getInstance().mInf.GetPlayCoin() >= mission.quantity)
						CompleteMission(mission);
                    break;
                }
            case MissionType.CollectProp:
                {
                    if (PropManager.self.GetPropNum((ItemType)mission.targetId) >= mission.quantity)
						CompleteMission(mission);
                    break;
                }
            case MissionType.BuyItem:
                {
                    if (PlayerData.self.GetBuyItemNum((ItemType)mission.targetId) >= mission.quantity)
						CompleteMission(mission);
                    break;
                }
            case MissionType.ReachItem:
                {
                    if (BearUIManager.getInstance().mInf.GetReachItem(mission.targetId) >= mission.quantity)
                        CompleteMission(mission);
                    break;
                }
            case MissionType.PlayTime:
                {
                    if (PlayerData.self.GetPlayTime() >= mission.quantity)
                        CompleteMission(mission);
                    break;
                }
            case MissionType.SlideObstacle:
                {
                    if (PlayerData.self.GetSlideObstacle() >= mission.quantity)
						CompleteMission(mission);
                    break;
                }
            case MissionType.OwnedRoles:
                {
                    if (RoleManager.self.GetRoleUnloack() >= mission.quantity)
						CompleteMission(mission);
                    break;
                }
            case MissionType.AvoidObstacle:
                {
					
                    if (PlayerData.self.GetAttackObstacle(ItemType.Stone) >= mission.quantity)
						CompleteMission(mission);
                    break;
                }
            case MissionType.DefeatBoss:
                {
                    if (PlayerData.self.GetDefeatBoss() >= mission.quantity)
						CompleteMission(mission);
                    break;
                }
            case MissionType.OwnedPets:
                {
			       CompleteMission(mission);
                    break;
                }
				
            case MissionType.AttackObstacle:
                {
                    
                    if (PlayerData.self.GetAttackObstacle((ItemType)mission.targetId) >= mission.quantity)
						CompleteMission(mission);
                    break;
                }
            case MissionType.ReachScore:
                {
                    if (BearUIManager.getInstance().mInf.GetGameScore() >= mission.quantity)
                        CompleteMission(mission);
                    break;
                }
            case MissionType.Lottery:
                {
                    if (PlayerData.self.GetDoLotteryNum() >= mission.quantity)
						CompleteMission(mission);
                    break;
                }
            case MissionType.UseItem:
                {
                    if (PlayerData.self.GetItemUsed((ItemType)mission.targetId) >= mission.quantity)
						CompleteMission(mission);
                    break;
                }
        }
    }

    void OnGUI()
    {
		
    }

    public string uncode(string str)
    {
        string outStr = "";
        // Case-insensitive pattern for a backslash, u and four hex digits. Each match is replaced
        // by that UTF-16 code unit.
        Regex reg = new Regex(@"(?i)\\u([0-9a-f]{4})");
        outStr = reg.Replace(str,
            delegate(Match m1)
            {
                return ((char)System.Convert.ToInt32(m1.Groups[1].Value, 16)).ToString();
            }
        );
        return outStr;
    }

    public void CompleteMission(MissionInfo missionInfo)
    {
        // The flag, the counter reset, the id record and the save happen together, so the mission
        // stays complete after a reload.
        missionInfo.isComplete = true;
        ClearMissionData(missionInfo);
        // Guarded so that completing a mission again does not duplicate its id in the saved list.
        if (!completeIds.Contains(missionInfo.id))
        {
            completeIds.Add(missionInfo.id);
        }
        // The tip is shown only while the game state is DEAD.
        if (Master.gameState == GameState.DEAD)
        {
            MissionCompleteTipUI.self.ShowTip(missionInfo);
        }
        SaveData();
    }
    /// <summary>
    /// 完成条件后的附在数据清除
    /// </summary>
    /// <param name="missionInfo"></param>
    private void ClearMissionData(MissionInfo missionInfo)
    {
        // Six types keep their progress in PlayerData counters that are deleted here; the other
        // types read values that are not reset.
        if (missionInfo.type == MissionType.UseItem)
        {
            PlayerData.self.DeleteUseItem((ItemType)missionInfo.targetId);
        }
        else if (missionInfo.type == MissionType.BuyItem)
        {
            PlayerData.self.DeleteBuyItem((ItemType)missionInfo.targetId);
        }
        else if (missionInfo.type == MissionType.PlayTime)
        {
            PlayerData.self.DeletePlayTime();
        }
        else if (missionInfo.type == MissionType.DefeatBoss)
        {
            PlayerData.self.DeleteDefeatBoss();
        }
        else if (missionInfo.type == MissionType.Lottery)
        {
            PlayerData.self.DeleteDoLotteryNum();
        }
        else if (missionInfo.type == MissionType.SlideObstacle)
        {
            PlayerData.self.DeleteSlideObstacle();
        }
        
    }

    private void ReadData()
    {
        // With nothing saved, the first list is used and no missions are complete.
        curMissionId = PlayerPrefs.GetInt("curMissionId", 1);
        completeIds = new ArrayList();
        string completeIdsStr = PlayerPrefs.GetString("completeIdsStr", "");

        if (completeIdsStr != "")
        {
            string[] temp = completeIdsStr.Split(',');
            for (int i = 0; i < temp.Length; i++)
            {
                // Each comma field must be an integer, or int.Parse throws and loading stops.
                completeIds.Add(int.Parse(temp[i]));
            }
        }
    }

    private void SaveData()
    {
        string completeIdsStr = "";
        if (completeIds.Count > 0)
        {
            // Joins the ids with commas and no trailing comma: [3, 5, 8] becomes "3,5,8", and an
            // empty list saves "".
            for (int i = 0; i < completeIds.Count - 1; i++)
            {
                completeIdsStr += completeIds[i] + ",";
            }
            completeIdsStr += completeIds[completeIds.Count - 1];



        }
        Debug.LogWarning("CompleteIds:" + completeIdsStr);
        PlayerPrefs.SetString("completeIdsStr", completeIdsStr);
        PlayerPrefs.SetInt("curMissionId", curMissionId);
    }


    public void GotoNextMission()
    {
        Debug.Log("GotoNextMission");
        // The id is incremented even past the last list. In that case curMission is left
        // unchanged, but the larger id is still saved.
        curMissionId++;
       
         //更新最后一项任务也没有问题
        if (curMissionId <= totalMissionList.Count)
        {
            curMission = totalMissionList[curMissionId - 1] as MissionList;
            
            // Completion ids are cleared, and so are the counters for the new missions' types, so
            // the new list starts from zero progress.
            completeIds.Clear();

            ClearMissionData(curMission.missions[0]);
            ClearMissionData(curMission.missions[1]);
            ClearMissionData(curMission.missions[2]);
            Debug.Log(curMission.missions[0]);
            Debug.Log(curMission.missions[1]);
            Debug.Log(curMission.missions[2]);
        }
        SaveData();
    }
}
