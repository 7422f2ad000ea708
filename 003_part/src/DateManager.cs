/*
 * Records once-per-day flags in Unity PlayerPrefs, keyed by the ticks of today's local midnight,
 * with an optional activity-name suffix. A flag counts as taken only when its stored int is 1, and
 * unset keys read as 0.
 */
using System;

public class DateManager 
{
	public static DateManager instance;
	public static DateManager Instance
	{
		get
		{
			if(instance==null)instance = new DateManager();
			return instance;
		}
	}

	public string getTodayStr()
	{
		DateTime now = DateTime.Now;
		// Dropping the time of day gives every call on the same local date the same key.
		DateTime date = new DateTime(now.Year, now.Month, now.Day);
		String str = date.Ticks.ToString();
		return str;
	}

	public bool isTodayTaken()
	{
		String date = getTodayStr();
		int isTaken = UnityEngine.PlayerPrefs.GetInt(date, 0);
		return isTaken == 1 ? true : false;
	}

	public void setTodayTaken()
	{
		String date = getTodayStr();
		UnityEngine.PlayerPrefs.SetInt(date, 1);
	}

	public bool isTodayActivityTaken(string activityName)
	{
		String date = getTodayStr() + activityName;
		int isTaken = UnityEngine.PlayerPrefs.GetInt(date, 0);
		return isTaken == 1 ? true : false;
	}

	public void setTodayActivityTaken(string activityName)
	{
		String date = getTodayStr() + activityName;
		UnityEngine.PlayerPrefs.SetInt(date, 1);
	}
}
