/*
 * Data classes read from the TaskExchangeConfig file. Each LTTaskItem describes a multi-step task
 * whose targetInfo lists comma-separated steps; the number before '_' in each step is its progress
 * threshold, and the claimed step index comes from the manager's storage. LTTaskExchangeItem
 * describes one reward offer.
 */
using System;
using System.Collections.Generic;
using DorleRo;
using Task;
using UnityEngine;
public class LTTaskExchangeConfig
{
    public string startTime = "";
    public string endTime = "";
	public List<LTTaskItem> tasks = new List<LTTaskItem>();
	public List<LTTaskExchangeItem> exchanges = new List<LTTaskExchangeItem>();
}

public class LTTaskItem
{
	public int taskId = 1;
    public int taskType;
    public string logoName = "1";
    // 文字一样，需要用字段显示数量
	public string taskTitleSample = "连续登陆{0}天";
    // 目标值
	public string targetInfo = "1_1,2_2,3_3,4_4";
	public int isReal = 0;
	/// <summary>
	/// Number of steps in targetInfo, set only by Init; until Init runs it is 0 and isFinish
	/// reports true.
	/// </summary>
	private int stepCount = 0;

    public bool isFinish()
    {
        return GetStep() >= stepCount;
    }
    public int GetStep()
    {
        return LTTaskExchangeManager.Instance.GetTaskStep(this.taskId);
    }

    public void Init()
    {
        string[] strs = targetInfo.Split(',');
        this.stepCount = strs.Length;
    }
    public float GetTaskProgress()
    {
        float process = 0;
        // The progress source depends on taskType: login days, DorleRoManager's total payment, the
        // stored total distance, or the number of tasks whose claimed step has reached their step
        // count.
        switch((LTTaskType)taskType)
        {
            case LTTaskType.累计登陆:
                process = LTTaskExchangeManager.Instance.GetLoginDay();
                break;
            case LTTaskType.累计充值:
                process = DorleRoManager.Instance.Inf.GetTotalPayment();
                break;
            case LTTaskType.游戏累计奔跑距离:
                process = LTTaskExchangeManager.Instance.TotalDistance;
                break;
            case LTTaskType.完成任务总数:
                var configs = LTTaskExchangeManager.Instance.GetConfig();
                foreach (var task in configs.tasks)
                {
                    var stepInfos = task.targetInfo.Split(',');
                    int step = LTTaskExchangeManager.Instance.GetTaskStep(task.taskId);
                    if( step >= stepInfos.Length)
                    {
                        process ++;
                    }
                }
            break;
        }
        return process;
    }
    public bool CanGetReward()
    {
        // Compares only the next unclaimed step: with the default targetInfo, step 1 and progress
        // 2, the threshold is 2, so the reward can be claimed.
        int step = LTTaskExchangeManager.Instance.GetTaskStep(this.taskId);
        string[] stepInfos = targetInfo.Split(',');
        bool isFinish = step >= stepInfos.Length;
        if(isFinish)
            return false;          
        
		string step_info = isFinish ? stepInfos [stepInfos.Length - 1] : stepInfos [step];
		string[] step_info_sub = step_info.Split ('_');
        int step_info_step = int.Parse(step_info_sub[0]);
        float totalProcess = GetTaskProgress();      
		if (totalProcess < step_info_step) {
			return false;
		} else {
			return true;
		}
    }
    /// <summary>
    /// Counts consecutive reachable steps from the claimed one and stops at the first miss: step 0
    /// with progress 2.5 passes thresholds 1 and 2, fails 3, and returns 2.
    /// </summary>
    public int TaskCanGetRewardCount()
    {
        int step = LTTaskExchangeManager.Instance.GetTaskStep(this.taskId);
        string[] stepInfos = targetInfo.Split(',');
        bool isFinish = step >= stepInfos.Length;
        if(isFinish)
            return 0;        
        
        float totalProcess = GetTaskProgress();
        int getCount = 0;
        for(int i = step; i < stepInfos.Length ; i++)
        {
            string step_info = stepInfos[i];
            string[] step_info_sub = step_info.Split('_');
            int step_info_step = int.Parse(step_info_sub[0]);        
            if (totalProcess >= step_info_step) {
                getCount ++;
			} else {
                break;
            }
        }
        return getCount;
    }
}

public class LTTaskExchangeItem
{
	public int exchangeId = 1;
	/// <summary>
	/// Comma-separated itemId_count pairs granted by LTExchangeItemUI.OnExchange.
	/// </summary>
	public string rewardInfo = "1_1,2_1";
	public string logoName;
	public int isReal = 0;
    // 希尔贝壳又名月饼
	public int needTaskPropNum = 0;
	public string showDesc = "1";
    // 可领取数量-1小于0时隐藏
    public int maxExchangeCount = 1;
    // 剩余奖品数-1小于0时隐藏
    public int showCount = -1;

    public void Init()
    {
        
    }
}
