namespace DorleRo
{
	/// <summary>
	/// One module: the address of its bundle (atlases, code and the "modules", "buttons" and
	/// "pageLife" texts).
	/// </summary>
	[System.Serializable]
	public class GameModuleConfigItem
	{
		public string configUrl;
	}
}
