/*
 * Exchange panel that lists the tasks and exchange offers from the manager's config and shows the
 * moon cake balance and a countdown. Show opens the panel by name and then calls ShowPage on the
 * static instance, which Awake sets, so the panel must have been awakened by then. ShowPage reads
 * the times, binds the items and refreshes the balance; Update then counts the remaining time down
 * each frame while the module is open.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using DorleRo;

public class LTTaskExchangeUI : MonoBehaviour {
	private const string Name = "LTTaskExchangeUI";
	internal static LTTaskExchangeUI instance;
	// 希尔贝壳又名月饼
	[LTSerializeObjAttr (type = LTSerializeObjType.ASSETBUNDLE)]
	public UILabel labPropCount;

	[LTSerializeObjAttr (type = LTSerializeObjType.ASSETBUNDLE)]
	public UILabel labTime;
    /// <summary>
    /// Seconds left until endTime, set in ShowPage and decremented by Update.
    /// </summary>
    private float activityTimeRemaind = 0;
	[LTSerializeObjAttr (type = LTSerializeObjType.GAMEOBJECT_COM)]
	public Transform mScrollContent;
	[LTSerializeObjAttr (type = LTSerializeObjType.GAMEOBJECT)]
	public GameObject itemTaskTemplate;
	private List<GameObject> tasks = new List<GameObject> ();

	[LTSerializeObjAttr (type = LTSerializeObjType.ASSETBUNDLE_LIST_COM)]
	public List<LTExchangeItemUI> mExchanges;

	[LTSerializeObjAttr (type = LTSerializeObjType.GAMEOBJECT)]
	public GameObject rlDesc;
	[LTSerializeObjAttr (type = LTSerializeObjType.GAMEOBJECT)]
	public GameObject rlReal;

    private LTTaskExchangeConfig mConfig = null;

	void Awake ()
	{
        instance = this;
    }
	public static void Show ()
	{
        DorleRoManager.Instance.Inf.ShowPanel(Name);
        instance.ShowPage();
	}

    private int day= 0;
    private int hour =0;
    private int min  =0;
    private int sec =0;
    private string hourS = "";
    private string minS = "";
    private string secS = "";
    private string timeTmp = "{0}天{1}时{2}分{3}秒";
    void ShowPage()
    {
        mConfig = LTTaskExchangeManager.Instance.GetConfig();
        System.DateTime startTime = System.DateTime.Parse(mConfig.startTime);
        System.DateTime endTime = System.DateTime.Parse(mConfig.endTime);
        
        activityTimeRemaind = (float)endTime.Subtract(System.DateTime.Now).TotalSeconds;
        // An end not after the start means no time limit, so the time row is hidden; otherwise it
        // shows the range until Update overwrites it with the countdown.
        if(endTime.Subtract(startTime).TotalMilliseconds <= 0)
        {
            labTime.transform.parent.gameObject.SetActive(false);
        }
        else
        {
            labTime.transform.parent.gameObject.SetActive(true);
            labTime.text = mConfig.startTime + "-" +mConfig.endTime;
        }       
		CreateItems (mConfig);

		RefreshProp ();

    }
	/// <summary>
	/// Also called by the manager's MoonCakeCount setter whenever the balance changes.
	/// </summary>
	internal void RefreshProp ()
	{
		labPropCount.text = "x" + LTTaskExchangeManager.Instance.MoonCakeCount;

	}

	private void CreateItems (LTTaskExchangeConfig config)
	{
		// Task rows are pooled in tasks: existing objects are reused by index and only missing
		// ones are instantiated under mScrollContent, then the grid is repositioned.
		for (int i = 0; i < config.tasks.Count; i++) {
			var item = config.tasks [i];
			GameObject itemObj = null;
			if (tasks.Count > i) {
				itemObj = tasks [i];
			} else {
				itemObj = (GameObject)GameObject.Instantiate (itemTaskTemplate);
				itemObj.transform.parent = mScrollContent;
				tasks.Add (itemObj);
			}
			itemObj.name = "Item_" + i;
			itemObj.transform.localScale = Vector3.one;
			itemObj.transform.localPosition = new Vector3 (itemObj.transform.localPosition.x, itemObj.transform.localPosition.y, 0);
			itemObj.SetActive (true);
			LTTaskItemUI itemUI = itemObj.GetComponent<LTTaskItemUI> ();
			itemUI.BindData (item);
		}
		mScrollContent.GetComponent<UIGrid> ().Reposition ();

		// Exchange slots are fixed; offers beyond mExchanges.Count are not shown, and unused slots
		// are hidden by the next loop.
		for (int i = 0; i < config.exchanges.Count && i < mExchanges.Count; i++) {
			mExchanges[i].gameObject.SetActive(true);
			mExchanges [i].BindData (config.exchanges [i]);
		}
		for (int i = config.exchanges.Count ; i < mExchanges.Count; i++) {
			mExchanges[i].gameObject.SetActive(false);
		}
	}
    private int tmp =0;

    void Update()
    {
        if(LTTaskExchangeManager.Instance.IsModuleOpend)
        {
            activityTimeRemaind -= Time.deltaTime;
            
            // Breaks the whole remaining seconds into days, hours, minutes and seconds, padding
            // the last three to two digits: 90061 gives 1 day, 01, 01, 01.
            tmp = (int)this.activityTimeRemaind;
            day = tmp / (3600 * 24);
            tmp -= day*(3600 *24);
            hour = tmp /3600;
            if(hour >= 10)
            {
                hourS = ""+hour;
            }
            else
            {
                hourS = ""+"0"+hour;
            }
            tmp -= hour*3600;
            min = tmp /60;
            if(min >= 10)
            {
                minS = ""+min;
            }
            else
            {
                minS = "" + "0" + min;
            }
            tmp -= min*60;
            sec =tmp;
            if(sec >= 10)
            {
                secS = "" + sec;
            }
            else
            {
                secS = "" + "0" + sec;
            }
            this.labTime.text = string.Format(timeTmp, day,hourS, minS, secS);
        }
    }

	public void ShowDesc ()
	{
		rlDesc.SetActive (true);
	}

	public void HideDesc ()
	{
		rlDesc.SetActive (false);
	}


	public void ShowGetReal ()
	{
		rlReal.SetActive (true);
	}

	public void HideGetReal ()
	{
		rlReal.SetActive (false);
	}

	public void OnClose ()
	{
		// A close press first dismisses the description layer; only a second press hides the
		// panel.
		if (rlDesc.activeSelf) {
			HideDesc ();
		} else
			DorleRoManager.Instance.Inf.HidePanel (Name, true);
	}
	/// <summary>
	/// Context-menu action that writes a config of three default exchanges and four default tasks,
	/// all using field defaults, to the TaskExchangeConfig file.
	/// </summary>
	[ContextMenu("默认配置文件")]
	public void CreateDefault ()
	{
        LTTaskExchangeConfig config = new LTTaskExchangeConfig();

		config.exchanges = new List<LTTaskExchangeItem>();
        config.exchanges.Add(new LTTaskExchangeItem());
        config.exchanges.Add(new LTTaskExchangeItem());
        config.exchanges.Add(new LTTaskExchangeItem());

        config.tasks = new List<LTTaskItem>();
        config.tasks.Add(new LTTaskItem());
        config.tasks.Add(new LTTaskItem());
        config.tasks.Add(new LTTaskItem());
        config.tasks.Add(new LTTaskItem());

        LTFileUtil.writeConfigToFile<LTTaskExchangeConfig>("TaskExchangeConfig", config, false);
	}
}
