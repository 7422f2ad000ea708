using System.Collections.Generic;

namespace DorleRo
{
	/// <summary>
	/// The "ModulesConfig" text of the modules-config bundle: one item per module bundle.
	/// </summary>
	[System.Serializable]
	public class GameModuleConfig
	{
		public List<GameModuleConfigItem> items;
	}
}
