namespace DorleRo
{
	/// <summary>
	/// One entry of a bundle's "modules" text: the code asset to load and how to start it.
	/// </summary>
	[System.Serializable]
	public class ModuleInitConfig
	{
		// 1: the code is used only from the start after the one that downloaded it.
		public int useNextTimeFromDownload;
		// Name of the TextAsset in the bundle that holds the assembly's bytes.
		public string fileName;
		// Type that starts the module: a MonoBehaviour, else a class with a static Instance.
		public string moduleInitType;
		// Its method taking the module's AssetBundle.
		public string moduleInitMethod;
	}
}
