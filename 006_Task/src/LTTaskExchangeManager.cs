/*
 * Singleton that runs a timed moon-cake task and exchange activity. Intialize stores the load and
 * task-count callbacks and loads the config once; InitTask then decides from the start and end
 * times whether the module is open, reports it through the load callback and arms a timer that
 * reruns InitTask at the next boundary. Claimed steps, exchange counts, login days, best score,
 * distance and the moon cake balance live in PlayerPrefs or LTPlayerUtils storage. During play,
 * OnGameStart and CanCreateMoonCake hand out spawn distances, and OnGameOver feeds score and
 * distance back into task checks.
 */
using System;
using System.Collections.Generic;
using DorleRo;
using Task;
using UnityEngine;

public class LTTaskExchangeManager
{
    private static LTTaskExchangeManager _instance;
	private LTTaskExchangeConfig mConfig;
    private Action<bool> mModuleLoadResult;
    private Action<int> mOnTaskChangeEvent;
    /// <summary>
    /// Ascending run distances at which the next moon cake may spawn; CanCreateMoonCake consumes
    /// them from the front.
    /// </summary>
    List<float> getMoonCakeAtDis = new List<float>();
    public bool IsModuleOpend = false; 

    /// <summary>
    /// The balance is read from PlayerPrefs each time; setting it saves at once and refreshes the
    /// exchange panel if one exists.
    /// </summary>
    public int MoonCakeCount
	{
		get{
			return PlayerPrefs.GetInt ("bear1_moon_cake_count", 0);
		}
		set{
			PlayerPrefs.SetInt ("bear1_moon_cake_count", value);
			PlayerPrefs.Save ();
			if (LTTaskExchangeUI.instance != null) {
				LTTaskExchangeUI.instance.RefreshProp ();
			}
		}
	}
    public void OnGotMoonCakeInGame(int getCount)
    {
        if(getCount <= 0)
            return;
        DorleRoManager.Instance.Inf.ShowAlertTip ("获得月饼 * " +getCount);
        MoonCakeCount += getCount;
    }
    public void OnGameStart()
    {
        getMoonCakeAtDis.Clear();
        InitMoonCakePos(0);
        
    }
    /// <summary>
    /// Only a new best score triggers a task check; the distance is added to the running total
    /// after every game.
    /// </summary>
    public void OnGameOver(float gameScore, float gameDis)
    {
        if(gameScore > GameMaxScore)
        {
            GameMaxScore = gameScore;
            CheckTaskProgress();
        }

        TotalDistance += gameDis;
    }
    internal float GameMaxScore{
        get{
            return PlayerPrefs.GetFloat("bear1_task_exchagne_GameMaxScore", 0);
        }
        set{
            PlayerPrefs.SetFloat("bear1_task_exchagne_GameMaxScore", value);
            PlayerPrefs.Save();
        }
    }

    internal float TotalDistance{
        get{
            return PlayerPrefs.GetFloat("bear1_task_exchagne_totalDis", 0);
        }
        set{
            PlayerPrefs.SetFloat("bear1_task_exchagne_totalDis", value);
            PlayerPrefs.Save();
        }
    }
    // 间距随机为100~2000
    void InitMoonCakePos(float curDis)
    {
        // Each of the ten positions falls in its own 2000-wide window after curDis: from 0 the
        // first lands in 100 to 1999, the second in 2100 to 3999, because int Random.Range
        // excludes its maximum.
        float preDistance = curDis;
        float lastNum = preDistance;
        for (int i = 0; i < 10; i++)
        {            
            preDistance += UnityEngine.Random.Range(100, 2000);
           
            getMoonCakeAtDis.Add(preDistance);
            Debug.Log("第" + i + "块月饼将会在" + preDistance + "米处出现");
            // The base moves to the window start plus 2000, so random offsets never accumulate
            // into later positions.
            preDistance = lastNum + 2000;
            lastNum = preDistance;
        }
    }
    

    /// <summary>
    /// False whenever the module is closed. An empty queue is refilled from the current distance,
    /// and at most one position is consumed per call: with head 1500, a call at 1600 returns true
    /// and removes it.
    /// </summary>
    public bool CanCreateMoonCake(float gameDis)
    {
        if(IsModuleOpend == false)
            return false;
        if(getMoonCakeAtDis.Count == 0){
            InitMoonCakePos(gameDis);
        }        
        if(getMoonCakeAtDis.Count > 0 && gameDis >=getMoonCakeAtDis[0])
        {
            getMoonCakeAtDis.RemoveAt(0);
            return true;
        }                
        return false;
    }
    private bool isInitlized = false;
    System.DateTime endTime = System.DateTime.Now;
    System.DateTime startTime = System.DateTime.Now;
    bool isWaitToOpen = false;
    bool isWaitToClose = false;
    /// <summary>
    /// Private constructor reached only through Instance; it counts today's login and subscribes to
    /// task progress events for the singleton's lifetime.
    /// </summary>
    LTTaskExchangeManager()
    {
        CheckLoginDay();
        DorleRoGameEventDispatcher.addListener(DorleRoTaskProgressChangedEvent.TAG, OnTaskFinishEvt);
    }

    private void OnTaskFinishEvt(object sender, DorleRoGameEvent evt)
    {
        CheckTaskProgress();
    }

    /// <summary>
    /// Adds up, over all tasks, how many consecutive steps are reachable but unclaimed, and reports
    /// the sum through the task-count callback; it reads mConfig, which Intialize loads.
    /// </summary>
    private void CheckTaskProgress()
    {
        int taskCanGetCount = 0;
        foreach (var task in mConfig.tasks)
        {
            int canGetCount = task.TaskCanGetRewardCount();
            if(canGetCount > 0)
            {
                taskCanGetCount += canGetCount;
            }
            
        }
        if(mOnTaskChangeEvent != null)
        {
            mOnTaskChangeEvent(taskCanGetCount);
        }
    }
    public static LTTaskExchangeManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new LTTaskExchangeManager();
            }
            return _instance;
        }
    }

    public void Intialize(Action<bool> onModuleLoadResult, Action<int> OnTaskChangeEvent)
    {
        Intialize(null, onModuleLoadResult, OnTaskChangeEvent);
    }
	public void Intialize (AssetBundle bundle, Action<bool> onModuleLoadResult, Action<int> OnTaskChangeEvent)
	{
        mModuleLoadResult = onModuleLoadResult;
        mOnTaskChangeEvent = OnTaskChangeEvent;
		LoadData ();
	}

	/// <summary>
	/// Loads only once: a repeated Intialize replaces the callbacks but does not rerun InitTask.
	/// </summary>
	private void LoadData ()
	{
		if (mConfig != null)
			return;
		LTFileUtil.loadConfig<LTTaskExchangeConfig> ("TaskExchangeConfig", out mConfig);
        InitTask();
	}

    private void InitTask()
    {
        // Both the task list and the exchange list must be non-empty, otherwise the module reports
        // closed without arming any timer.
        if(mConfig != null && mConfig.tasks != null && mConfig.tasks.Count > 0 && mConfig.exchanges != null&& mConfig.exchanges.Count > 0)
        {
            if (isInitlized == false)
            {
                startTime = System.DateTime.Parse(mConfig.startTime);
                endTime = System.DateTime.Parse(mConfig.endTime);
            }            
            System.DateTime curTime = System.DateTime.Now;
            // && binds before ||, so the module is open when now lies strictly between start and
            // end, or whenever end is not after start, which acts as no time limit.
            if(endTime.Subtract(curTime).TotalMilliseconds > 0 && 
                curTime.Subtract(startTime).TotalMilliseconds > 0 ||
                endTime.Subtract(startTime).TotalMilliseconds <= 0)
            {
                // Opening, the close timer and the load callback happen only when a load callback
                // was supplied; the task setup below runs either way.
                if(mModuleLoadResult != null)
                {
                    isInitlized = true;
                    isWaitToClose = endTime.Subtract(startTime).TotalMilliseconds > 0;
                    if(isWaitToClose)
                    {
                        // When the timer reports its end, InitTask runs again at endTime and then
                        // takes the closed branch.
                        DorleRoTimer.Get("wait_to_close").Begin((float)endTime.Subtract(System.DateTime.Now).TotalSeconds, 99999, false, delegate(int loopTimes, bool isEnd) {
                            if (isEnd)
                            {
                                InitTask();
                            }
                        });
                    }
                    isWaitToOpen = false;
                    
                    IsModuleOpend = true;
                    mModuleLoadResult(true);
                }
                int taskCanGetCount = 0;
                foreach (var task in mConfig.tasks)
                {
                    task.Init();

                    if(task.taskType == (int)LTTaskType.累计充值)
                    {
                        var obj = GameObject.Find("JavaInterface");
                        if(obj != null)
                        {
                            var listener = obj.GetComponent<DorleRoListenerCharge>();
                            // The charge listener is added only when the object has none, so
                            // reruns of InitTask do not stack listeners; a result code of 1 starts
                            // a timer whose end rechecks progress.
                            if(listener == null)
                            {
                                listener = obj.AddComponent<DorleRoListenerCharge>();
                                listener.AddChargeListener(delegate(int result) {
                                    if(result == 1)
                                    {
                                        DorleRoTimer.Get("CheckTaskProgress").Begin(0.5f, 10, false, delegate(int loopTimes, bool isEnd) {
                                            if (isEnd)
                                            {
                                                CheckTaskProgress();
                                            }
                                        });
                                    }
                                });
                            }
                        }
                    }
                    // Unlike CheckTaskProgress, this counts each claimable task once rather than
                    // every reachable step.
                    if(task.CanGetReward())
                    {
                        taskCanGetCount ++;
                    }
                }

                if(mOnTaskChangeEvent != null)
                {
                    mOnTaskChangeEvent(taskCanGetCount);
                }                
            }
            else
            {
                if(mModuleLoadResult != null)
                {
                    // Before the start the end is still ahead, so a timer is armed to rerun
                    // InitTask at startTime; after the end no timer is set.
                    isWaitToOpen = endTime.Subtract(System.DateTime.Now).TotalMilliseconds > 0;
                    isWaitToClose = false;
                    if(isWaitToOpen)
                    {                        
                        DorleRoTimer.Get("wait_to_open").Begin((float)startTime.Subtract(System.DateTime.Now).TotalSeconds, 99999, false, delegate(int loopTimes, bool isEnd) {
                            if (isEnd)
                            {
                                InitTask();
                            }
                        });
                    }
                    // The moon cake balance is cleared whenever the module is reported closed for
                    // its time window.
                    LTTaskExchangeManager.Instance.MoonCakeCount = 0;
                    IsModuleOpend = false;                    
                    mModuleLoadResult(false);
                }
            }
        }
        else
        {
            if(mModuleLoadResult != null)
            {
                IsModuleOpend = false;
                mModuleLoadResult(false);
            }
        }
    }

    internal LTTaskExchangeConfig GetConfig()
    {
        return mConfig;
    }

	public void Show ()
	{
		LTTaskExchangeUI.Show ();
	}

	internal void CheckLoginDay ()
	{
		System.DateTime cur = System.DateTime.Now;
		// The key is year_month_day without zero padding, so only the first CheckLoginDay of each
		// calendar day adds one to the login counter; it runs from the constructor, once per
		// singleton.
		string key = cur.Year + "_" + cur.Month + "_" + cur.Day;
		if (LTPlayerUtils.GetInt (key, 0) == 0) {
			LTPlayerUtils.Save (key, 1);

			int day = GetLoginDay ();
			LTPlayerUtils.Save ("LTTaskExchangeManager_Login", day + 1);
		}
	}

	internal int GetLoginDay ()
	{
		return LTPlayerUtils.GetInt ("LTTaskExchangeManager_Login", 0);
	}

	/// <summary>
	/// Number of reward steps already claimed for the task, 0 when never stored; CanGetReward and
	/// TaskCanGetRewardCount start from it.
	/// </summary>
	internal int GetTaskStep (int taskId)
	{
		return LTPlayerUtils.GetInt ("LTTaskExchangeManager_Reward_Step_" + taskId, 0);
	}

	internal void SetTaskStep (int taskId, int step)
	{
		LTPlayerUtils.Save ("LTTaskExchangeManager_Reward_Step_" + taskId, step);
	}

	internal int GetExchangedCount (int exchangeId)
	{
		return LTPlayerUtils.GetInt ("LTTaskExchangeManager_Exchange_Count_" + exchangeId, 0);
	}

	internal void SetExchangedCount (int exchangeId, int count)
	{
		LTPlayerUtils.Save ("LTTaskExchangeManager_Exchange_Count_" + exchangeId, count);
	}
}
