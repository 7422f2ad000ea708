using UnityEngine;

/// <summary>
/// Holds the running core's BearUIInf, through which the menus start runs and read scores.
/// PlayerControl sets it in Awake.
/// </summary>
public class BearUIManager
{
	private static BearUIManager instance;

	public BearUIInf mInf;

	public static BearUIManager getInstance()
	{
		if (instance == null)
		{
			instance = new BearUIManager();
		}
		return instance;
	}

	public void initialize(BearUIInf inf)
	{
		mInf = inf;
		Debug.Log("BearUIManager initialize:" + inf);
	}
}
