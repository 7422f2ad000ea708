namespace DorleRo
{
	/// <summary>
	/// A module's saved numbers, in the same store as the game's (PlayerUtils).
	/// </summary>
	public static class LTPlayerUtils
	{
		public static int GetInt(string key, int defaultValue)
		{
			return PlayerUtils.GetInt(key, defaultValue);
		}

		public static void Save(string key, int value)
		{
			PlayerUtils.Save(key, value);
		}
	}
}
