// Stand-in for UnityEngine's Resources and TextAsset (Unity engine, not available here). Text assets
// are the files in the Resources/ folder next to the built game (or in the working directory):
// Resources.Load("data/x") reads Resources/data/x.txt (or .json, .xml, .bytes...). The art is not
// here: a prefab, texture, atlas or clip path gives a blank one named after the path's last part
// (a prefab is a blank placeholder GameObject outside the scene, for Instantiate to copy), unless
// the start registered a prefab or another asset for that path (EngineHost.RegisterPrefab,
// EngineHost.RegisterAsset: what the game's asset folders would hold).
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly byte[] data;

		public TextAsset() : this(new byte[0]) { }

		internal TextAsset(byte[] data) { this.data = data; }

		public byte[] bytes => (byte[])data.Clone();

		public string text
		{
			get
			{
				int skip = data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(data, skip, data.Length - skip);
			}
		}

		public override string ToString() => text;
	}

	public static class Resources
	{
		static readonly string[] TextExtensions = { ".txt", ".json", ".xml", ".bytes", ".csv", ".html", ".htm", ".yaml", ".fnt" };
		static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		public static Object Load(string path) => Load(path, typeof(Object));

		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		public static Object Load(string path, Type systemTypeInstance)
		{
			Type type = systemTypeInstance ?? typeof(Object);
			if (cache.TryGetValue((path, type), out var hit) && hit) return hit;
			Object result;
			if (assets.TryGetValue(path, out var asset) && type.IsInstanceOfType(asset)) return asset;
			if (prefabs.TryGetValue(path, out var prefab) && (type == typeof(Object) || type == typeof(GameObject)))
				return prefab;
			if (prefab != null && typeof(Component).IsAssignableFrom(type)) return prefab.GetComponent(type);
			if (type == typeof(TextAsset)) result = LoadText(path);
			else if (type == typeof(Object)) result = (Object)LoadText(path) ?? BlankPrefab(path);
			else if (type == typeof(GameObject)) result = BlankPrefab(path);
			else if (typeof(Component).IsAssignableFrom(type)) result = type.IsAbstract ? null : BlankPrefab(path).GetComponent(type);
			else result = BlankAsset(path, type);
			if (result != null) cache[(path, type)] = result;
			return result;
		}

		public static AsyncOperation UnloadUnusedAssets() => new AsyncOperation { done = true };

		// Resources/<path>.<text extension>, or null when there is no such file.
		internal static TextAsset LoadText(string path)
		{
			foreach (string folder in new[] { Path.Combine(AppContext.BaseDirectory, "Resources"), Path.GetFullPath("Resources") })
				foreach (string ext in TextExtensions)
				{
					string file = Path.Combine(folder, path + ext);
					if (File.Exists(file)) return new TextAsset(File.ReadAllBytes(file)) { name = LastPart(path) };
				}
			return null;
		}

		static string LastPart(string path)
		{
			int cut = path.LastIndexOf('/');
			return cut < 0 ? path : path.Substring(cut + 1);
		}

		internal static GameObject BlankPrefab(string path)
		{
			return new GameObject(LastPart(path)) { isPlaceholder = true, isAsset = true };
		}

		static Object BlankAsset(string path, Type type)
		{
			if (type.IsAbstract || !typeof(Object).IsAssignableFrom(type)) return null;
			var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			var o = (Object)(ctor != null ? ctor.Invoke(null) : RuntimeHelpers.GetUninitializedObject(type));
			o.name = LastPart(path);
			return o;
		}

		internal static void Reset()
		{
			cache.Clear();
			prefabs.Clear();
			assets.Clear();
		}
	}
}
