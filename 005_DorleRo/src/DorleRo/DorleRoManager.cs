namespace DorleRo
{
	/// <summary>
	/// Entry point that modules reach the game through: Inf is the game's own host
	/// (DefaudorleRoInfImpl), and GetModuleUrl gives the address a module is downloaded from.
	/// </summary>
	public class DorleRoManager
	{
		private static DorleRoManager _instance;

		public static DorleRoManager Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new DorleRoManager();
				}
				return _instance;
			}
		}

		/// <summary>
		/// The game's side of every call a module makes (panels, items, payments, alerts).
		/// </summary>
		public readonly DorleRoInf Inf = new DefaudorleRoInfImpl();

		/// <summary>
		/// The address the server's package list gives under key, else defaultUrl. With
		/// keepForOffline the last address the server gave is saved, so a start
		/// without network still finds the cached bundle.
		/// </summary>
		public string GetModuleUrl(string key, string defaultUrl, bool keepForOffline)
		{
			string url = DorleRoPackageListDataListener.GetParam(key);
			string saveKey = "DorleRoManager_Url_" + key;
			if (keepForOffline)
			{
				if (string.IsNullOrEmpty(url))
				{
					url = PlayerUtils.GetString(saveKey, "");
				}
				else
				{
					PlayerUtils.Save(saveKey, url);
				}
			}
			return string.IsNullOrEmpty(url) ? defaultUrl : url;
		}
	}
}
