// Stand-in for UnityEngine's WWW and WWWForm (Unity engine, not available here). There is no
// network: a file:// URL reads the file; any other URL fails with the error "no network". Either is
// done from the next frame on, as a download would be.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		readonly int startFrame;
		readonly byte[] data;
		readonly string failure;

		public WWW(string url) : this(url, (byte[])null) { }
		public WWW(string url, WWWForm form) : this(url, form?.data) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData) { }

		public WWW(string url, byte[] postData)
		{
			this.url = url;
			startFrame = Time.frameCount;
			string path = LocalPath(url);
			if (path == null) failure = "no network";
			else if (!File.Exists(path)) failure = "Couldn't open file " + path;
			else data = File.ReadAllBytes(path);
		}

		// The file of a file:// URL; null for anything else.
		static string LocalPath(string url)
		{
			if (url == null || !url.StartsWith("file://", StringComparison.OrdinalIgnoreCase)) return null;
			return Uri.UnescapeDataString(url.Substring("file://".Length));
		}

		public string url { get; }
		public bool isDone => Time.frameCount > startFrame;
		public float progress => isDone ? 1f : 0f;
		public string error => isDone ? failure : null;
		public byte[] bytes => isDone && data != null ? data : new byte[0];
		public int size => bytes.Length;

		public string text
		{
			get
			{
				byte[] b = bytes;
				int skip = b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF ? 3 : 0;
				return Encoding.UTF8.GetString(b, skip, b.Length - skip);
			}
		}

		// A blank texture: images are not decoded here.
		public Texture2D texture => new Texture2D(2, 2);

		// No asset bundles come without a network.
		public AssetBundle assetBundle => null;

		public void LoadImageIntoTexture(Texture2D tex) { }

		public void Dispose() { }

		public static WWW LoadFromCacheOrDownload(string url, int version) => new WWW(url);

		public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
		public static string UnEscapeURL(string s) => WebUtility.UrlDecode(s);
	}

	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value ?? ""));
		public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());

		public Dictionary<string, string> headers => new Dictionary<string, string> { { "Content-Type", "application/x-www-form-urlencoded" } };

		public byte[] data
		{
			get
			{
				var sb = new StringBuilder();
				foreach (var kv in fields)
				{
					if (sb.Length > 0) sb.Append('&');
					sb.Append(WebUtility.UrlEncode(kv.Key)).Append('=').Append(WebUtility.UrlEncode(kv.Value));
				}
				return Encoding.UTF8.GetBytes(sb.ToString());
			}
		}
	}
}
