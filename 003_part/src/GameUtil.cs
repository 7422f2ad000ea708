using UnityEngine;

// GameUtil is the namespace that several files name in their using lines; its class of the same
// name holds the page bookkeeping that CardUI calls as GameUtil.GameUtil.SaveEnterPage.
namespace GameUtil
{
	public static class GameUtil
	{
		/// <summary>
		/// Counts the player's visits to a page (saved as "EnterPage_" + pageName).
		/// </summary>
		public static void SaveEnterPage(string pageName)
		{
			string key = "EnterPage_" + pageName;
			int times = PlayerUtils.GetInt(key, 0) + 1;
			PlayerUtils.Save(key, times);
			Debug.Log("SaveEnterPage:" + pageName + " " + times);
		}
	}
}
