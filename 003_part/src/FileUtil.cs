using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The game's named configs (charge, buy, shop, cards, shoes, jewels ...), each the XML text of
/// its config object as XmlSerializer writes it: the public fields of public classes, so a
/// List&lt;ShoesItem&gt; is &lt;ArrayOfShoesItem&gt;&lt;ShoesItem&gt;&lt;id&gt;0&lt;/id&gt;...
/// The shipped copy is the TextAsset Resources/&lt;cfgName&gt;. An updated copy, written with
/// writeConfigToFile(cfgName, obj, true), sits in the player's data folder: loads that take
/// updates read it instead, and every update callback registered for that name is told.
/// </summary>
public static class FileUtil
{
	public delegate void OnConfigUpdated(string cfgName);

	private const string EXTENSION = ".xml";

	private static Dictionary<string, List<OnConfigUpdated>> updateListeners = new Dictionary<string, List<OnConfigUpdated>>();

	/// <summary>
	/// Fills data from the config cfgName. A config that is not there leaves data as it was, so
	/// callers keep their defaults. onUpdated is called with cfgName whenever an update of it is
	/// written; isUseUpdate lets an updated copy replace the shipped one.
	/// </summary>
	public static void loadConfig<T>(string cfgName, ref T data, OnConfigUpdated onUpdated = null, bool isUseUpdate = true)
	{
		if (onUpdated != null)
		{
			AddUpdateListener(cfgName, onUpdated);
		}

		string text = null;
		string updated = Path.Combine(Application.persistentDataPath, cfgName + EXTENSION);
		if (isUseUpdate && File.Exists(updated))
		{
			text = File.ReadAllText(updated);
		}
		else
		{
			TextAsset shipped = Resources.Load(cfgName, typeof(TextAsset)) as TextAsset;
			if (shipped != null)
			{
				text = shipped.text;
			}
		}

		if (string.IsNullOrEmpty(text))
		{
			Debug.LogWarning("FileUtil: no config " + cfgName);
			return;
		}
		XmlSerializer serializer = new XmlSerializer(typeof(T));
		using (StringReader reader = new StringReader(text))
		{
			data = (T)serializer.Deserialize(reader);
		}
	}

	public static void loadConfig<T>(string cfgName, ref T data, bool isUseUpdate)
	{
		loadConfig<T>(cfgName, ref data, null, isUseUpdate);
	}

	/// <summary>
	/// Writes data as the config cfgName: as an update into the player's data folder when
	/// isPlayerData (and tells the update callbacks), else into the game's Resources folder, where
	/// the editor keeps the shipped configs.
	/// </summary>
	public static void writeConfigToFile<T>(string cfgName, T data, bool isPlayerData = false)
	{
		string folder = isPlayerData ? Application.persistentDataPath : Path.Combine(Application.dataPath, "Resources");
		Directory.CreateDirectory(folder);
		XmlSerializer serializer = new XmlSerializer(typeof(T));
		using (StreamWriter writer = new StreamWriter(Path.Combine(folder, cfgName + EXTENSION)))
		{
			serializer.Serialize(writer, data);
		}
		Debug.Log("FileUtil: wrote config " + cfgName);

		if (isPlayerData && updateListeners.ContainsKey(cfgName))
		{
			// A callback reloads its config, which registers it again; walk a copy.
			List<OnConfigUpdated> listeners = new List<OnConfigUpdated>(updateListeners[cfgName]);
			foreach (OnConfigUpdated listener in listeners)
			{
				listener(cfgName);
			}
		}
	}

	private static void AddUpdateListener(string cfgName, OnConfigUpdated onUpdated)
	{
		if (!updateListeners.ContainsKey(cfgName))
		{
			updateListeners.Add(cfgName, new List<OnConfigUpdated>());
		}
		// The same method is registered once, however often its load runs.
		if (!updateListeners[cfgName].Contains(onUpdated))
		{
			updateListeners[cfgName].Add(onUpdated);
		}
	}
}
