/*
 * Keeps a static registry of named atlases, each held by a component on its own GameObject that
 * survives scene loads. Create downloads an asset bundle from a URL and loads the server atlas
 * from it, while Add registers an atlas that is already loaded, as local or server. SetSprite
 * gives a sprite the server atlas if it has the sprite name, else the local one. Until either
 * atlas exists, SetSprite queues the request by sprite and starts a download, and the queue is
 * replayed after the server atlas loads. AtlasChanged handlers get the atlas name after Add or a
 * successful download.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace DorleRo
{
	public class LTDynamicAtlas : MonoBehaviour
	{
		/** 热更新图集控制类 */
		private static LTDynamicAtlas EMPTY = new LTDynamicAtlas();
		/// <summary>
		/// Set by Add and cleared after a successful download; read through isLocalAtals.
		/// </summary>
		public bool isLocal = true;

		/** 各局部图集的缓存记录表 */
		private Dictionary<UISprite, DynamicAtalsCachingItem> caching = new Dictionary<UISprite, DynamicAtalsCachingItem>();

		/** 当前是否正在下载 */
		private bool isDowning = false;

		/** 热更新图集资源列表 */
		private static Dictionary<string, LTDynamicAtlas> mAtlasMap = new Dictionary<string, LTDynamicAtlas>();
		/// <summary>
		/// Atlas name to download URL; Add records an empty string here.
		/// </summary>
		private static Dictionary<string, string> mDynamicAtlasUrlMap = new Dictionary<string, string>();

		/// <summary>
		/// SetSprite uses this only when the server atlas lacks the sprite.
		/// </summary>
		private UIAtlas mLocalAtlas;
		private UIAtlas mServerAtlas;

		private UIAtlas atlas;

		private string url;
		private string atlasName;

		#region 事件

		/// <summary>
		/// Static, so one handler list covers every atlas; handlers tell atlases apart by the name
		/// passed in.
		/// </summary>
		public static event OnDyanmicAtlasChanged AtlasChanged
		{
			add
			{
				_AtlasChanged += value;
			}
			remove
			{
				_AtlasChanged -= value;
			}
		}

		internal static OnDyanmicAtlasChanged _AtlasChanged;

		#endregion

		#region 资源版本信息初始化
		internal static void Initialize()
		{

		}

		/// <summary>
		/// Init starts the download coroutine at once, and the new instance overwrites any registry
		/// entry with the same name.
		/// </summary>
		public static LTDynamicAtlas Create(string url, string atlasName)
		{

			LTDynamicAtlas ret = null;
			GameObject atlasObject = new GameObject("DynamicAtlas");
			ret = atlasObject.AddComponent<LTDynamicAtlas>();
			ret.Init(url, atlasName);
			mAtlasMap[atlasName] = ret;
			mDynamicAtlasUrlMap[atlasName] = url;
			DontDestroyOnLoad(atlasObject);
			return ret;
		}

		public static LTDynamicAtlas Get(string atlasName)
		{
			if (mAtlasMap.ContainsKey(atlasName))
			{
				return mAtlasMap[atlasName];
			}

			return null;
		}

		/// <summary>
		/// Reuses an existing entry and fills only one slot, so the other slot keeps any earlier
		/// atlas, and isLocal reflects the latest call.
		/// </summary>
		public static LTDynamicAtlas Add(string atlasName, UIAtlas atlas, bool isLocal = false)
		{
			LTDynamicAtlas ret = null;
			if (mAtlasMap.ContainsKey(atlasName))
			{
				ret = mAtlasMap[atlasName];
			}
			else
			{
				GameObject atlasObject = new GameObject("DynamicAtlas_" + atlasName);
				ret = atlasObject.AddComponent<LTDynamicAtlas>();
				ret.atlasName = atlasName;
				mAtlasMap[atlasName] = ret;
				DontDestroyOnLoad(atlasObject);
			}

			if (isLocal)
			{
				ret.mLocalAtlas = atlas;
			}
			else
			{
				ret.mServerAtlas = atlas;
			}
			ret.isLocal = isLocal;
			mDynamicAtlasUrlMap[atlasName] = "";
			if (_AtlasChanged != null)
			{
				_AtlasChanged(atlasName);
			}

			return ret;
		}

		/// <summary>
		/// The PlayerPrefs-style key is built from the atlasName field and defaults to 1.
		/// </summary>
		private int GetCachingVer(string altasName)
		{
			int ret = LTPlayerUtils.GetInt("Dynamic_" + atlasName + "_Ver", 1);
			return ret;
		}

		private void SetCachingVer(string atlasName, int verCode)
		{
			LTPlayerUtils.Save("Dynamic_" + atlasName + "_Ver", verCode);
		}

		#endregion

		private void Init(string url, string atlasName)
		{
			this.url = url;
			this.atlasName = atlasName;
			StartCoroutine(Download());
		}

		private IEnumerator Download()
		{
			isDowning = true;
			int ver = GetCachingVer(atlasName);
			// A changed version makes Unity's cache fetch a new copy instead of reusing the stored
			// bundle.
			WWW www = WWW.LoadFromCacheOrDownload(url, ver);
			yield return www;

			try
			{
				if (string.IsNullOrEmpty(www.error))
				{
					AssetBundle bundle = www.assetBundle;
					www.Dispose();
					www = null;

					mServerAtlas = bundle.Load(atlasName, typeof(UIAtlas)) as UIAtlas;
					if (_AtlasChanged != null)
					{
						_AtlasChanged(atlasName);
					}
					isLocal = false;
					// Passing false frees the bundle but keeps the loaded atlas alive.
					bundle.Unload(false);

					IEnumerator<UISprite> ite = caching.Keys.GetEnumerator();
					// The queue is cleared only when the server atlas loaded, so pending requests
					// survive a bundle without it.
					if (ite != null && mServerAtlas != null)
					{
						while (ite.MoveNext())
						{
							DynamicAtalsCachingItem item = caching[ite.Current];
							SetSprite(item.spLogo, item.spriteName, item.isPerfect);
						}

						caching.Clear();
					}
				}
			}
			catch
			{
				if (Application.internetReachability != NetworkReachability.NotReachable)
				{
					// For example, version 1 becomes 2, so the next download skips the cached
					// copy.
					SetCachingVer(atlasName, ver + 1);
				}
			}
			finally
			{
				// Lets SetSprite start a new download later.
				isDowning = false;
			}
		}

		public void SetSprite(UISprite spLogo, string spriteName, bool perfect)
		{
			try
			{
				if (spLogo != null && IsReady)
				{
					// Both atlases must exist and lack the name to return; with one atlas lacking
					// it, the name is set on the sprite's current atlas.
					if (mLocalAtlas != null && mLocalAtlas.GetSprite(spriteName) == null && mServerAtlas != null && mServerAtlas.GetSprite(spriteName) == null)
					{
						return;
					}
					if (mServerAtlas != null && mServerAtlas.GetSprite(spriteName) != null)
					{
						spLogo.atlas = mServerAtlas;
					}
					else if (mLocalAtlas != null && mLocalAtlas.GetSprite(spriteName) != null)
					{
						spLogo.atlas = mLocalAtlas;
					}
					
					spLogo.spriteName = spriteName;
					if (perfect)
						spLogo.MakePixelPerfect();
				}
				else if (!IsReady)
				{
					DynamicAtalsCachingItem item = new DynamicAtalsCachingItem();
					item.spLogo = spLogo;
					item.spriteName = spriteName;
					item.isPerfect = perfect;
					// Keyed by sprite, so a later request for the same sprite replaces the earlier
					// one.
					caching[spLogo] = item;
					// Prevents a second download coroutine from running at once.
					if (!isDowning)
					{
						StartCoroutine(Download());
					}
				}
			}
			catch (Exception ex)
			{
				Debug.LogWarning("加载动态图集报错 ： " + ex.Message);
			}
		}

		public bool IsReady
		{
			get
			{
				return mLocalAtlas != null || mServerAtlas != null;
			}
		}

		public bool isLocalAtals
		{
			get
			{
				return isLocal;
			}
		}
	}

	/// <summary>
	/// One pending SetSprite call, kept until an atlas is ready.
	/// </summary>
	internal class DynamicAtalsCachingItem
	{
		public UISprite spLogo;
		public string spriteName;
		public bool isPerfect;
	}
}
