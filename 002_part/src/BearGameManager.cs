using UnityEngine;

/// <summary>
/// Holds the game side's BearGameInf, through which the running core reaches the menus,
/// props and data of the rest of the game. GameManager sets it in Awake.
/// </summary>
public class BearGameManager
{
	private static BearGameManager instance;

	public BearGameInf mInf;

	public static BearGameManager getInstance()
	{
		if (instance == null)
		{
			instance = new BearGameManager();
		}
		return instance;
	}

	public void initialize(BearGameInf inf)
	{
		mInf = inf;
		Debug.Log("BearGameManager initialize:" + inf);
	}
}
