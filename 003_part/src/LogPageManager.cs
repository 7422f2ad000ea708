/*
 * Tracks which logged pages are open as a list whose last entry is the top page. It also keeps a
 * per-id count of how often each page was shown, and Flush sends those counts to SendLogManager.
 * On Android, every change of the top page is passed to a Java class after a short delay.
 */
using System.Collections.Generic;

using UnityEngine;

class LogPageManager : MonoBehaviour
{
	//目前存储的页面标识
	private List<int> pages = new List<int>();
	/// <summary>
	/// Counts how many times each page id was added. Remove never lowers these counts.
	/// </summary>
	private Dictionary<int, int> caching = new Dictionary<int, int>();

	private int curTopPage 
	{
		get{ 
			return _curTopPage;
		}
		set{
			_curTopPage = value;
			if (Application.platform == RuntimePlatform.Android) {
				if (mPayCls == null) {
					this.mPayCls = new AndroidJavaClass ("com.dorteza.PaymentSdkV2.PaymentJoy");
				}
				// The call is delayed by 0.1 s, and SetMapId reads _curTopPage when it runs. If
				// the top page changes several times within that delay, each queued call sends the
				// latest value.
				Invoke("SetMapId",0.1f);
			}
		}
	}

	void SetMapId()
	{
		if (mPayCls == null)
			return;
		this.mPayCls.CallStatic ("setMapid", _curTopPage);
	}

	private static LogPageManager _instance;
	private int _curTopPage = -1;
    //------jar包反射实例---------
    private AndroidJavaClass mPayCls;
	public static LogPageManager Instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = FindObjectOfType<LogPageManager>();
				if (_instance == null)
				{
					Debug.LogError( "你没有挂载LogPageManager对象");
				}	
			}
			return _instance;
		}
	}
	
	public void Add(int pageId)
	{
		lock (pages) {
			if(!caching.ContainsKey(pageId)){
				caching[pageId] = 0;
			}
			caching [pageId] ++;
			this.pages.Add(pageId);
			curTopPage = pageId;
		}
	}

	
	public void Remove(int pageId)
	{
		lock (this.pages) {
			// List.Remove drops only the first matching entry. The new top is whatever entry is
			// now last, or 0 when the list is empty.
			this.pages.Remove (pageId);
			
			if (pages.Count > 0) {
				curTopPage = pages [pages.Count - 1];
			} else {
				curTopPage = 0;
			}
		}
	}

	public void Flush()
	{
		SendLogManager.instance.SendPageShownLog (caching);
	}

	void Awake()
	{
		GameObject.DontDestroyOnLoad (this.gameObject);
		_instance = this;
	}
}
