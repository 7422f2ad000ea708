namespace DorleRo
{
	/// <summary>
	/// One entry of a bundle's "pageLife" text: when the page named pageName reaches lifeMethod,
	/// call the static method of a loaded module.
	/// </summary>
	[System.Serializable]
	public class GameUIPageLifeCircleConfig
	{
		public string pageName;
		// "Awake", "OnEnable", "Start", "OnDisable" or "OnDestroy".
		public string lifeMethod;
		public string assemblyName;
		public string typeName;
		public string methodName;
		// JSON object: the whole of it for a method taking one Dictionary<string, object>, else
		// the arguments by position ("0", "1", ...).
		public string param;
		// Seconds to wait before the call; 0 calls at once.
		public float delay;
	}
}
