/*
 * Displays one task row: its step reward, title, progress bar and claim-button sprite, and lets
 * the player claim the current step's reward. BindData stores the item and calls RefreshData,
 * which reads the saved step from LTTaskExchangeManager and parses the item's targets into the
 * step fields. OnCollection reads those fields, so BindData must run first. A claim adds the
 * reward, saves the next step, dispatches a progress-change event and refreshes.
 */
using UnityEngine;
using DorleRo;
using Task;

public class LTTaskItemUI : MonoBehaviour
{
	/// <summary>
	/// Index of the current step in the comma-separated targetInfo list; once it reaches the list
	/// length, every step has been claimed.
	/// </summary>
	int curTaskStep = 0;
	bool isTaskFinish = false;
	int curStepNeedCount = 0;
	int curStepRewardCount = 0;

	[LTSerializeObjAttr(type = LTSerializeObjType.UI)]
	public UISprite spLogo;
	[LTSerializeObjAttr(type = LTSerializeObjType.UI)]
	public UILabel labTitle;
	[LTSerializeObjAttr(type = LTSerializeObjType.UI)]
	public UISprite btnImg;
	[LTSerializeObjAttr(type = LTSerializeObjType.UI)]
	public UISprite mProgress;
	[LTSerializeObjAttr(type = LTSerializeObjType.UI)]
	public UILabel labProgress;
	[LTSerializeObjAttr(type = LTSerializeObjType.UI)]
	public UILabel labPropCount;

	LTTaskItem mItem;

	public void OnCollection()
	{
		if(isTaskFinish){
			DorleRoManager.Instance.Inf.ShowAlertTip("当前任务奖励已领取");
			return;
		}

		float progress = this.mItem.GetTaskProgress();
		if(progress < curStepNeedCount){
			DorleRoManager.Instance.Inf.ShowAlertTip("当前任务数量不够，请继续努力");
			return;
		}
		LTTaskExchangeManager.Instance.MoonCakeCount += curStepRewardCount;
		DorleRoManager.Instance.Inf.ShowAlertTip("恭喜获得月饼 * " + curStepRewardCount);

		// Advances the saved step by one, so the next RefreshData moves on to the following
		// target.
		LTTaskExchangeManager.Instance.SetTaskStep(this.mItem.taskId, curTaskStep + 1);

		if(this.mItem.isFinish()){
			DorleRoGameEventDispatcher.dispatcherEvent(null, new DorleRoTaskProgressChangedEvent(true, true));
		}else{
			DorleRoGameEventDispatcher.dispatcherEvent(null, new DorleRoTaskProgressChangedEvent(true, false));
		}

		RefreshData();
	}

	public void BindData(LTTaskItem item)
	{
		this.mItem = item;

		//刷新实现累计 用事件实现
		if(this.mItem.taskType == (int)LTTaskType.完成任务总数){
			// Only rows of this type subscribe, so their display refreshes whenever any row
			// dispatches a progress change.
			DorleRoGameEventDispatcher.addListener("DorleRoTaskProgressChangedEvent", OnTaskFinishEvent);
		}

		RefreshData();
	}

	void OnDestroy()
	{
		// Runs for every row, including rows that never subscribed.
		DorleRoGameEventDispatcher.removeListener("DorleRoTaskProgressChangedEvent", OnTaskFinishEvent);
	}

	void OnTaskFinishEvent(object sender, DorleRoGameEvent evt)
	{
		DorleRoTaskProgressChangedEvent e = (DorleRoTaskProgressChangedEvent)evt;
		// Events without isEnd set are ignored.
		if(e.isEnd){
			RefreshData();
		}
	}

	void RefreshData()
	{
		spLogo.SetImageSprite(mItem.logoName);

		curTaskStep = LTTaskExchangeManager.Instance.GetTaskStep(this.mItem.taskId);
		// Each entry is "need_reward". For example, "3_10,7_20" gives step 0 needing 3 for 10 and
		// step 1 needing 7 for 20. At step 2 the task is finished, and it shows the last entry as
		// 7/7.
		string[] tagetArrays = mItem.targetInfo.Split(new char[]{','});
		isTaskFinish = curTaskStep >= tagetArrays.Length;
		string curCond = isTaskFinish ? tagetArrays[tagetArrays.Length - 1] : tagetArrays[curTaskStep];
		string[] conds = curCond.Split(new char[]{'_'});
		curStepNeedCount = int.Parse(conds[0]);
		curStepRewardCount = int.Parse(conds[1]);
		labPropCount.text = "x " + curStepRewardCount;
		labTitle.text = string.Format(mItem.taskTitleSample, curStepNeedCount);
		if(isTaskFinish){//已完成所有目标
			btnImg.SetImageSprite("button03");
			mProgress.fillAmount = 1;
			labProgress.text = curStepNeedCount + "/" + curStepNeedCount;
		}else{
			float progress = mItem.GetTaskProgress();
			if(progress >= curStepNeedCount){
				// Shows a claimable button once progress meets the step's need, matching the check
				// in OnCollection.
				btnImg.SetImageSprite("button02");
			}else{
				btnImg.SetImageSprite("button01");
			}
			mProgress.fillAmount = progress * 1.0f / curStepNeedCount;
			this.labProgress.text = progress + "/" + curStepNeedCount;
		}
	}

}
