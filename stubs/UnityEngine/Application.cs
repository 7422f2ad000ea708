// Stand-in for UnityEngine's Application (Unity engine, not available here): the game runs as the
// Android build it ships as (never an editor platform), offline unless the start says otherwise.
// Scenes are the builders registered with EngineHost; loading one happens at the end of the frame.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		internal static NetworkReachability reachability = NetworkReachability.NotReachable;

		public static RuntimePlatform platform => RuntimePlatform.Android;
		public static bool isEditor => false;
		public static bool isPlaying => true;
		public static bool runInBackground { get; set; }
		public static int targetFrameRate { get; set; } = -1;
		public static NetworkReachability internetReachability => reachability;

		// The Resources folder next to the built game, else in the working directory.
		internal static string ResourcesFolder
		{
			get
			{
				string beside = Path.Combine(AppContext.BaseDirectory, "Resources");
				return Directory.Exists(beside) ? beside : Path.GetFullPath("Resources");
			}
		}

		// The folder that holds Resources/ (as the Assets folder does in the editor).
		public static string dataPath => Path.GetDirectoryName(ResourcesFolder.TrimEnd('/', '\\'));

		// A URL, as on Android (where the folder sits inside the package and is read with WWW).
		public static string streamingAssetsPath => "file://" + Path.Combine(ResourcesFolder, "StreamingAssets");

		// Env PLAYER_DATA_DIR, default PlayerData/ in the working directory.
		public static string persistentDataPath
		{
			get
			{
				string dir = Environment.GetEnvironmentVariable("PLAYER_DATA_DIR");
				if (string.IsNullOrEmpty(dir)) dir = "PlayerData";
				dir = Path.GetFullPath(dir).TrimEnd('/', '\\');
				Directory.CreateDirectory(dir);
				return dir;
			}
		}

		public static string temporaryCachePath => persistentDataPath;

		public static void OpenURL(string url) => Debug.Log("Application.OpenURL: " + url);

		public static void Quit()
		{
			if (EngineHost.HasQuit) return;
			EngineHost.Broadcast("OnApplicationQuit");
			PlayerPrefs.Save();
			EngineHost.HasQuit = true;
			Debug.Log("Application.Quit");
		}

		// ---- scenes ----

		public static int loadedLevel => EngineHost.LoadedLevel;
		public static string loadedLevelName => EngineHost.LoadedLevelName;
		public static bool isLoadingLevel => EngineHost.IsLoadingLevel;

		public static void LoadLevel(int index) => EngineHost.RequestLoad(index, false);
		public static void LoadLevel(string name) => EngineHost.RequestLoad(EngineHost.SceneIndex(name), false, name);
		public static AsyncOperation LoadLevelAsync(int index) => EngineHost.RequestLoad(index, true);
		public static AsyncOperation LoadLevelAsync(string name) => EngineHost.RequestLoad(EngineHost.SceneIndex(name), true, name);

		internal static void Reset()
		{
			reachability = NetworkReachability.NotReachable;
			EngineHost.HasQuit = false;
		}
	}
}
