namespace DorleRo
{
	/// <summary>
	/// A module's configs by name, kept as the game keeps its own (FileUtil): the shipped copy in
	/// Resources, an updated copy in the player's data folder winning over it.
	/// </summary>
	public static class LTFileUtil
	{
		public static void loadConfig<T>(string cfgName, out T obj)
		{
			obj = default(T);
			FileUtil.loadConfig<T>(cfgName, ref obj);
		}

		public static void writeConfigToFile<T>(string cfgName, T obj, bool isPlayerData)
		{
			FileUtil.writeConfigToFile<T>(cfgName, obj, isPlayerData);
		}
	}
}
