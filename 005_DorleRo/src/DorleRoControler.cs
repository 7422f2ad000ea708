using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using DorleRo;
using MiniJSON;

public class DorleRoControler : MonoBehaviour
{
	public float invokeDelayAfterDownload = 2;	//2秒
	public float invokeDelay = 10;

	private Dictionary<string, GameUIPageButtonConfig> configs = new Dictionary<string, GameUIPageButtonConfig> ();
	private Dictionary<string, GameUIPageLifeCircleConfig> pageLifeConfigs = new Dictionary<string, GameUIPageLifeCircleConfig> ();
	private Dictionary<string, Type> types = new Dictionary<string, Type> ();
	public bool isDebug = true;

	private static DorleRoControler _instance;

	public static DorleRoControler Instance {
		get {
			if (_instance == null) {
				GameObject root = GameObject.Find ("SDKLinkUI");
				_instance = root.GetComponent<DorleRoControler> ();
				if (_instance == null) {
					_instance = root.AddComponent<DorleRoControler> ();
				}
			}
			return _instance;
		}
	}

	GameObject mSDKLinkUI;

	void Start ()
	{
		_instance = this;
		mSDKLinkUI = GameObject.Find ("SDKLinkUI");
		DorleRoPackageListDataListener dataListener = mSDKLinkUI.GetComponent<DorleRoPackageListDataListener> ();
		if (dataListener == null) {
			dataListener = mSDKLinkUI.AddComponent<DorleRoPackageListDataListener> ();
		}
		DorleRoPackageListDataListener.mEvent += CheckUpdate;
		Assembly[] currentAssemblies = AppDomain.CurrentDomain.GetAssemblies ();
		foreach (Assembly assembly in currentAssemblies) {
			if (assembly.FullName.Contains ("NGUI") || assembly.FullName.Contains ("UnityEngine.UI")) {
				AddAssembly (assembly);
			}
			if (assembly.GetType ("LogPage") != null) {
				if (!types.ContainsKey ("LogPage")) {
					types.Add ("LogPage", assembly.GetType ("LogPage"));
				}
			}
			if (assembly.GetType ("LLogPage") != null) {
				if (!types.ContainsKey ("LLogPage")) {
					types.Add ("LLogPage", assembly.GetType ("LLogPage"));
				}
			}
		}
		LTDynamicAtlas.AtlasChanged += delegate (string name) {
			CheckEvent (DorleRoManager.Instance.Inf.GetUIRoot ());
		};
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			CheckUpdate ();
		}
	}


	private void CheckUpdate ()
	{
		string moduleConfigUrl = GetModuleConfigUrl ();
		int version = GetResVersion (moduleConfigUrl);
		if (Caching.IsVersionCached (moduleConfigUrl, version)) {
			Invoke ("Invoke_CheckUpdate", invokeDelayAfterDownload);
		} else {
			Invoke ("Invoke_CheckUpdate", invokeDelay);
		}
	}

	GameModuleConfig mModuleConfig;

	string GetModuleConfigUrl ()
	{
		string url = "";
		if(Application.isEditor){
			url = "http://center.example/u3d/223/TestPageLife-DynamicGift-Config.assetbundle";
		}
		return DorleRoManager.Instance.GetModuleUrl("modules_config", url, true);
	}

	void Invoke_CheckUpdate ()
	{
		string moduleConfigUrl = GetModuleConfigUrl ();
		if (! string.IsNullOrEmpty (moduleConfigUrl)) {
			GameObject downObjRef = new GameObject ("CheckModulesUpdate_" + moduleConfigUrl);
			DorleRoDownRef downRef = downObjRef.AddComponent<DorleRoDownRef> ();
			GameObject.DontDestroyOnLoad (downObjRef);
			downRef.StartCoroutine (DownloadConfig (moduleConfigUrl, downObjRef));
		}
	}

	IEnumerator DownloadConfig (string url, GameObject downObjRef)
	{
		int version = GetResVersion (url);
		WWW www = WWW.LoadFromCacheOrDownload (url, version);
		yield return www;
		try {
			if (string.IsNullOrEmpty (www.error)) {
				TextAsset taModulesConfig = null;
				taModulesConfig = www.assetBundle.Load ("ModulesConfig", typeof(TextAsset)) as TextAsset;
				if (taModulesConfig != null && !string.IsNullOrEmpty (taModulesConfig.text)) {
					if (isDebug) Debug.Log (url + ":" + taModulesConfig.text);
					LTUtils.OpenSerializedInfoByContent<GameModuleConfig> (taModulesConfig.text, out mModuleConfig);
					ParseConfig ();
				}
			}
			www.Dispose ();
			Resources.UnloadUnusedAssets ();
		} catch (Exception e) {
			Debug.LogError (e.StackTrace);
			if (Application.internetReachability != NetworkReachability.NotReachable) {
				SetResVersion (url, version + 1);
			}
		}finally{
			DestroyObject (downObjRef);
		}
	}

	void ParseConfig ()
	{
		if (mModuleConfig == null)
			return;
		if (mModuleConfig.items == null || mModuleConfig.items.Count == 0)
			return;
		foreach (GameModuleConfigItem item in mModuleConfig.items) {
			if (isDebug) Debug.Log (item.configUrl);
			ParseConfigItem (item);
		}
	}

	void ParseConfigItem (GameModuleConfigItem item)
	{
		if (! string.IsNullOrEmpty (item.configUrl)) {
			GameObject configObjRef = new GameObject ("CheckUpdate_" + item.configUrl);
			DorleRoDownRef configDownRef = configObjRef.AddComponent<DorleRoDownRef> ();
			GameObject.DontDestroyOnLoad (configObjRef);
			configDownRef.StartCoroutine (Download (item.configUrl, configObjRef));
		}
	}

	IEnumerator Download (string url, GameObject downObjRef)
	{
		int version = GetResVersion (url);
		bool isAlreadyDownloadBefore = Caching.IsVersionCached (url, version);
		WWW www = WWW.LoadFromCacheOrDownload (url, version);
		yield return www;
		try {
			if (string.IsNullOrEmpty (www.error)) {
				if (isDebug) {
					UnityEngine.Object[] assets = www.assetBundle.LoadAll ();
					foreach (UnityEngine.Object asset in assets) {
						Debug.Log (url + ":" + asset.name + "==>" + asset.GetType ());
					}
				}
				//1.加载图片
				LoadImageFromBundle (www.assetBundle);
				//2.读取代码配置

				TextAsset taModules = ReadTextAssetFromBundle ("modules", www.assetBundle);
				if (taModules != null && !string.IsNullOrEmpty (taModules.text)) {
					List<ModuleInitConfig> configs = null;
					if(isDebug)Debug.Log(url + ":taModules.text = " + taModules.text);
					LTUtils.OpenSerializedInfoByContent<List<ModuleInitConfig>> (taModules.text, out configs);
					if(configs != null){
						foreach (ModuleInitConfig m in configs) {
							LoadDll (m, www.assetBundle, isAlreadyDownloadBefore);
						}
					}
				}

				TextAsset taButtons = ReadTextAssetFromBundle ("buttons", www.assetBundle);
				if (taButtons != null && !string.IsNullOrEmpty (taButtons.text)) {
					List<GameUIPageButtonConfig> buttons = null;
					LTUtils.OpenSerializedInfoByContent<List<GameUIPageButtonConfig>> (taButtons.text, out buttons);
					if(buttons != null){
						foreach (GameUIPageButtonConfig config in buttons) {
							AddButtonEvent (config.buttonPath, config);
						}
					}
				}

				TextAsset taPageLife = ReadTextAssetFromBundle ("pageLife", www.assetBundle);
				if (taPageLife != null && !string.IsNullOrEmpty (taPageLife.text)) {
					List<GameUIPageLifeCircleConfig> pageLifes = null;
					LTUtils.OpenSerializedInfoByContent<List<GameUIPageLifeCircleConfig>> (taPageLife.text, out pageLifes);
					if(pageLifes != null){
						foreach (GameUIPageLifeCircleConfig config in pageLifes) {
							AddPageEvent (config.pageName, config);
						}
					}
				}
				CheckEvent (DorleRoManager.Instance.Inf.GetUIRoot ());
			}
			Resources.UnloadUnusedAssets ();
			GC.Collect();
		} catch (Exception e) {
			Debug.LogError (e.StackTrace);
			if (Application.internetReachability != NetworkReachability.NotReachable) {
				SetResVersion (url, version + 1);
			}
		}finally{
			DestroyObject (downObjRef);
		}
	}

	TextAsset ReadTextAssetFromBundle (string resName, AssetBundle bundle)
	{
		TextAsset ta = null;
		ta = bundle.Load (resName, typeof(TextAsset)) as TextAsset;
		return ta;
	}

	void LoadImageFromBundle (AssetBundle bundle)
	{
		UnityEngine.Object[] objs = bundle.LoadAll (typeof(UIAtlas));
		if (objs != null && objs.Length > 0) {
			foreach (UnityEngine.Object obj in objs) {
				UIAtlas atlas = obj as UIAtlas;
				if (atlas != null) {
					if(isDebug) Debug.Log ("add Image : " + atlas.name);
					LTDynamicAtlas.Add (atlas.name, atlas, false);
				}
			}
		}
	}

	void LoadDll (ModuleInitConfig config, AssetBundle assetBundle, bool isAlreadyDownloadBefore)
	{
		//下次启动才用外部代码，且不是第一次下载,则什么都不用做
		if (config.useNextTimeFromDownload == 1 && !isAlreadyDownloadBefore) {
			return;
		}

		TextAsset dll = null;
		dll = assetBundle.Load (config.fileName, typeof(TextAsset)) as TextAsset;

		if (dll != null && dll.bytes != null && dll.bytes.Length > 0) {
			Assembly assembly = Assembly.Load (dll.bytes);
			if (assembly != null) {
				if (isDebug) Debug.Log (config.fileName + ":AddAssembly:" + assembly.FullName);
				AddAssembly (assembly);
				Type assemblyType = assembly.GetType (config.moduleInitType);
				if (isDebug) Debug.Log (config.fileName + ":moduleInitType_type(" + config.moduleInitType + "):" + assemblyType);
				if (assemblyType.IsSubclassOf (typeof(MonoBehaviour))) {
					//继承自MonoBehaviour的初始化
					GameObject moduleInitObj = new GameObject (config.moduleInitType);
					object moduleInstance = null;
					moduleInstance = moduleInitObj.AddComponent (config.moduleInitType);
					if (moduleInstance != null) {
						MethodInfo moduleInitMethodInfo = assemblyType.GetMethod (config.moduleInitMethod, new Type[]{typeof(AssetBundle)});
						if (isDebug) Debug.Log (config.fileName + ":moduleInitMethod_method(" + config.moduleInitMethod + "):" + moduleInitMethodInfo);
						if (moduleInitMethodInfo != null) {
							moduleInitMethodInfo.Invoke (moduleInstance, new object[]{ assetBundle });
						}
					}
				} else {
					//单例初始化
					PropertyInfo pi = assemblyType.GetProperty ("Instance");
					object moduleInstance = pi.GetValue (null, null);
					MethodInfo moduleInitMethodInfo = assemblyType.GetMethod (config.moduleInitMethod, new Type[]{typeof(AssetBundle)});
					if (isDebug) Debug.Log (config.fileName + ":moduleInitMethod_method(" + config.moduleInitMethod + "):" + moduleInitMethodInfo);
					if (moduleInitMethodInfo != null) {
						moduleInitMethodInfo.Invoke (moduleInstance, new object[]{ assetBundle });
					}
				}
			}
		}
	}

	int GetResVersion (string url)
	{
		return LTPlayerUtils.GetInt ("DorleRoControler_" + url, 2);
	}

	void SetResVersion (string url, int version)
	{
		LTPlayerUtils.Save ("DorleRoControler_" + url, version);
	}

	void AddButtonEvent (string path, GameUIPageButtonConfig config)
	{
		configs [path] = config;
	}

	void AddPageEvent (string path, GameUIPageLifeCircleConfig config)
	{
		pageLifeConfigs [path] = config;
	}

	public void AddAssembly (Assembly assembly)
	{
		Type[] allTypes = assembly.GetTypes ();
		bool isAnyNewTypeToCreate = false;
		foreach (Type t in allTypes) {
			types [t.Name] = t;
			if (waitForTypes.ContainsKey (t.Name)) {
				isAnyNewTypeToCreate = true;
			}
		}
		if (isAnyNewTypeToCreate) {
			CheckEvent (DorleRoManager.Instance.Inf.GetUIRoot ());
		}
	}

	Dictionary<string, List<GameUIPageButtonConfig>> waitForTypes = new Dictionary<string, List<GameUIPageButtonConfig>> ();

	void AddWaitToCheckButton (GameUIPageButtonConfig config)
	{
		if (!waitForTypes.ContainsKey (config.newFuncMonoName)) {
			waitForTypes [config.newFuncMonoName] = new List<GameUIPageButtonConfig> ();
		}
		waitForTypes [config.newFuncMonoName].Add (config);
	}

	void CheckPageLifeCircle ()
	{
		IEnumerator<string> enumerator = pageLifeConfigs.Keys.GetEnumerator ();
		while (enumerator.MoveNext ()) {
			GameUIPageLifeCircleConfig config = pageLifeConfigs [enumerator.Current];
			GameObject showButton = GameObject.Find (enumerator.Current);
			if (showButton == null) {
				string tempStr = enumerator.Current;
				if (enumerator.Current.EndsWith ("(Clone)")) {
					tempStr = enumerator.Current.Substring (0, enumerator.Current.Length - "(Clone".Length);
				} else {
					tempStr = enumerator.Current + "(Clone)";
				}
				showButton = GameObject.Find (tempStr);
			}
			if (showButton == null)
				return;
			DorleRoPageLifeCircleMono p = showButton.GetComponentInChildren<DorleRoPageLifeCircleMono>();
			if(p != null){
				return;
			}
			GameObject obj = new GameObject ();
			obj.SetActive (false);
			obj.transform.parent = showButton.transform;
			p = obj.AddComponent<DorleRoPageLifeCircleMono>();
			p.mLife += delegate(string life) {
				if (life == config.lifeMethod) {
					Assembly[] currentAssemblies = AppDomain.CurrentDomain.GetAssemblies ();
					foreach (Assembly assembly in currentAssemblies) {
						if (assembly.FullName.Contains (config.assemblyName)) {
							Type scriptType = assembly.GetType (config.typeName);
							if (scriptType != null) {
								MethodInfo[] methods = scriptType.GetMethods ();
								MethodInfo method = null;
								foreach (MethodInfo m in methods) {
									if (m.Name == config.methodName && m.IsStatic) {
										method = m;
										break;
									}
								}
								Dictionary<string, object> param = Json.Deserialize (config.param) as Dictionary<string, object>;

								if (method != null) {
									ParameterInfo[] finfos = method.GetParameters ();
									if (finfos == null || finfos.Length <= 0) {
										method.Invoke (null, null);
									} else {
										object[] paramValue = new object[finfos.Length];
										if (finfos.Length == 1 && finfos [0].ParameterType == typeof(Dictionary<string, object>)) {
											paramValue [0] = param;
										} else {
											for (int i = 0; i < finfos.Length; i++) {
												ParameterInfo finfo = finfos [i];
												int paramPos = finfo.Position;
												if (param.ContainsKey (paramPos + "")) {
													paramValue [paramPos] = param [paramPos + ""];
												}
											}
										}
										if (config.delay > 0) {
											DorleRoTimer.Get ("DelayToInvoke_" + method.Name).Begin (config.delay,-1,false,delegate(int times, bool isEnd) {
												if (isEnd) {
													method.Invoke (null, paramValue);
												}
											});
										} else {
											method.Invoke (null, paramValue);
										}
									}

								}
							}
							break;
						}
					}
				}
			};
			obj.SetActive (true);
		}
	}

	void CheckEvent (Transform root)
	{
		if (root == null)
			return;
		CheckPageLifeCircle ();
		IEnumerator<string> enumerator = configs.Keys.GetEnumerator ();
		while (enumerator.MoveNext ()) {
			GameUIPageButtonConfig config = configs [enumerator.Current];
			Transform showButton = root.Find (enumerator.Current);
			if (showButton == null && config.isCreate == 1) {
				string name = config.buttonPath.Substring (config.buttonPath.LastIndexOf ("/") + 1);
				string parent = config.buttonPath.Substring (0, config.buttonPath.LastIndexOf ("/"));
				showButton = new GameObject (name).transform;
				showButton.gameObject.SetActive (false);
				Transform parentButton = root.Find (parent);
				showButton.parent = parentButton;
				showButton.gameObject.layer = parentButton.gameObject.layer;
				float posX = 0, posY = 0, posZ = 0, width = 0, height = 0;
				string[] pos = config.pos.Split (',');
				posX = float.Parse (pos [0]);
				posY = float.Parse (pos [1]);
				posZ = float.Parse (pos [2]);
				width = float.Parse (pos [3]);
				height = float.Parse (pos [4]);
				showButton.localPosition = new Vector3 (posX, posY, posZ);
				showButton.localScale = Vector3.one;
				UIButton showButtonButton = showButton.gameObject.AddComponent<UIButton> ();
				UISprite showButtonSprite = new GameObject ("Sprite").AddComponent<UISprite> ();
				showButtonSprite.transform.parent = showButton.transform;
				showButtonSprite.gameObject.layer = parentButton.gameObject.layer;
				config.buttonImagePath = showButtonSprite.name;
				showButtonSprite.transform.localPosition = Vector3.zero;
				showButtonSprite.transform.localScale = Vector3.one;
				showButtonSprite.width = (int)width;
				showButtonSprite.height = (int)height;
				BoxCollider col = showButton.gameObject.AddComponent<BoxCollider> ();
				col.isTrigger = true;
				col.size = new Vector3 (width, height, 0);
				showButtonSprite.depth = config.newSpriteDepth;
				showButton.gameObject.SetActive (true);
			}

			if (showButton != null) {
				if (config.isHideBtnForce == 1) {
					if (showButton.parent.name != "ForceHideButtonModule") {
						showButton.gameObject.SetActive (false);
						GameObject go = new GameObject ("ForceHideButtonModule");
						go.gameObject.SetActive (false);
						go.transform.parent = showButton.parent;
						showButton.parent = go.transform;
					}
				} else if (config.isHideBtn == 1) {
					showButton.gameObject.SetActive (false);
				} else if (config.isShowBtn == 1) {
					showButton.gameObject.SetActive (true);
				}
					UIButton showButtonButton = showButton.GetComponent<UIButton> ();
					if (showButtonButton != null) {
						if (!string.IsNullOrEmpty (config.newFuncMonoName)) {
							if (!types.ContainsKey (config.newFuncMonoName)) {
								AddWaitToCheckButton (config);
								continue;
							}
							if (waitForTypes.ContainsKey (config.newFuncMonoName)) {
								waitForTypes [config.newFuncMonoName].Remove (config);
							}
						}
						if (!string.IsNullOrEmpty (config.buttonImgAtlas)) {
							UISprite showButtonSprite = null;
							if (string.IsNullOrEmpty (config.buttonImagePath)) {
								showButtonSprite = showButtonButton.GetComponent<UISprite> ();
							} else {
								Transform t = showButtonButton.transform.Find (config.buttonImagePath);
								if (t != null) {
									showButtonSprite = t.GetComponent<UISprite> ();
								}
							}
							if (showButtonSprite != null) {

								LTDynamicAtlas dynamicAtlas = LTDynamicAtlas.Get (config.buttonImgAtlas);
								if (dynamicAtlas != null) {
									dynamicAtlas.SetSprite (showButtonSprite, config.buttonImagePic, false);
									if (showButtonButton.tweenTarget == showButtonSprite.gameObject) {
										showButtonButton.normalSprite = config.buttonImagePic;
										showButtonButton.hoverSprite = config.buttonImagePic;
										showButtonButton.pressedSprite = config.buttonImagePic;
										showButtonButton.disabledSprite = config.buttonImagePic;
									}
								} else {
									AddWaitToCheckButton (config);
								}
							}
						}
						if (string.IsNullOrEmpty (config.newFuncMonoName) || string.IsNullOrEmpty (config.newFuncMethodName)) {
							continue;
						}
						if (showButtonButton.GetComponent (types [config.newFuncMonoName]) != null) {
							continue;
						}
						showButtonButton.onClick.Clear ();

						Component script = showButtonButton.gameObject.AddComponent (types [config.newFuncMonoName]);
						if (string.IsNullOrEmpty (config.param)) {
							showButtonButton.onClick.Add (new EventDelegate (script as MonoBehaviour, config.newFuncMethodName));
						} else {
							showButtonButton.onClick.Add (new EventDelegate (delegate() {
								script.gameObject.SendMessage (config.newFuncMethodName, config.param, SendMessageOptions.DontRequireReceiver);
							}));
						}
					}
			}
		}
	}

	public void CallPay (int chargeId, string reward)
	{
		if (mSDKLinkUI) {
			Dictionary<string,object> dic = new Dictionary<string, object>();
			dic ["chargeId"] = chargeId;
			dic ["data"] = reward;
			mSDKLinkUI.SendMessage("discount", Json.Serialize(dic));
		}
	}

	public void CallGiveReward (string reward)
	{
		if (mSDKLinkUI) {
			Dictionary<string,object> dic = new Dictionary<string, object>();
			dic ["status"] = 1;
			dic ["data"] = reward;
			mSDKLinkUI.SendMessage ("giveUserReward",  Json.Serialize(dic));
		}
	}

	public object CallMethod (string assemblyName, string scriptName, string methodName, Dictionary<string, object> param)
	{
		Assembly[] currentAssemblies = AppDomain.CurrentDomain.GetAssemblies ();
		foreach (Assembly assembly in currentAssemblies) {
			if (assembly.FullName.Contains (assemblyName)) {
				Type scriptType = assembly.GetType (scriptName);
				if (scriptType != null) {
					MethodInfo method = scriptType.GetMethod (methodName, new Type[] { typeof(Dictionary<string, object>) });
					if (method != null) {
						return method.Invoke (null, new object[] {
							param
						});
					}
				}
			}
		}
		return null;
	}

	[ContextMenu("默认配置文件")]
	public void CreateDefault(){
		List<GameUIPageButtonConfig> configs = new List<GameUIPageButtonConfig>();
		configs.Add(new GameUIPageButtonConfig());
		configs.Add(new GameUIPageButtonConfig());
		configs.Add(new GameUIPageButtonConfig());
		LTFileUtil.writeConfigToFile<List<GameUIPageButtonConfig>>("buttons", configs,false);

		List<ModuleInitConfig> moduleConfigs = new List<ModuleInitConfig>();
		moduleConfigs.Add(new ModuleInitConfig());
		moduleConfigs.Add(new ModuleInitConfig());
		moduleConfigs.Add(new ModuleInitConfig());
		LTFileUtil.writeConfigToFile<List<ModuleInitConfig>>("modules", moduleConfigs,false);

		List<GameUIPageLifeCircleConfig> pageLifeConfigs = new List<GameUIPageLifeCircleConfig>();
		pageLifeConfigs.Add(new GameUIPageLifeCircleConfig());
		pageLifeConfigs.Add(new GameUIPageLifeCircleConfig());
		pageLifeConfigs.Add(new GameUIPageLifeCircleConfig());
		LTFileUtil.writeConfigToFile<List<GameUIPageLifeCircleConfig>>("pageLife", pageLifeConfigs,false);

		GameModuleConfig moduleConfig = new GameModuleConfig();
		moduleConfig.items = new List<GameModuleConfigItem>();
		moduleConfig.items.Add(new GameModuleConfigItem());
		LTFileUtil.writeConfigToFile<GameModuleConfig>("ModulesConfig", moduleConfig, false);
	}

	public void DeSerializeObj(GameObject obj){
		DorleRoSerializeMonos[] monos = (DorleRoSerializeMonos[])obj.GetComponentsInChildren<DorleRoSerializeMonos>(true);
		foreach(DorleRoSerializeMonos m in monos){
			if(!types.ContainsKey(m.scriptName)){
				//fix typeName on android
				if(m.scriptName == "LTLogPage")m.scriptName = "LogPage";
				if(!types.ContainsKey(m.scriptName))m.scriptName = "LLogPage";
				if(!types.ContainsKey(m.scriptName)){
					continue;
				}
			}
			
			Type type = types[m.scriptName];
			System.Object script = m.gameObject.AddComponent(type);
		}

		foreach(DorleRoSerializeMonos m in monos){
			if(!types.ContainsKey(m.scriptName)){
				continue;
			}
			
			Type type = types[m.scriptName];
			FieldInfo[] fs = type.GetFields();
			System.Object script = m.gameObject.GetComponent(type);
			for(int i=0;i<fs.Length;i++) {
				ReadSerializeField(m, script, fs[i]);
			}

			m.DeSerializeButtons();
			if(Application.isEditor){
				UnityEngine.Object.DestroyImmediate(m);
			}
		}

	}

	bool isTypeContains(LTSerializeObjType target, LTSerializeObjType check)
	{
		return (target & check) == check;
	}

	void ReadSerializeField (DorleRoSerializeMonos data, System.Object owner, FieldInfo field)
	{
		object[] attributes = field.GetCustomAttributes(typeof(LTSerializeObjAttr), true);
		for(int i=0;i<attributes.Length;i++) {
			LTSerializeObjAttr attr = attributes[i] as LTSerializeObjAttr;
			if (isTypeContains(attr.type, LTSerializeObjType.List) || isTypeContains(attr.type, LTSerializeObjType.Array)) {
				int listLength = data.intParams[data.intIndex++];
				for(int j=0;j<(int)listLength;j++) {
					if (isTypeContains(attr.type, LTSerializeObjType.GameObject)) {
						ReadGameObjectFromSerializeData(data, owner, field, true);
					} else if (isTypeContains(attr.type, LTSerializeObjType.Transform)) {
						ReadTransformFromSerializeData(data, owner, field, true);
					} else if (isTypeContains(attr.type, LTSerializeObjType.Int)) {
						ReadIntFromSerializeData(data, owner, field, true);
					} else if (isTypeContains(attr.type, LTSerializeObjType.Float)) {
						ReadFloatFromSerializeData(data, owner, field, true);
					} else if (isTypeContains(attr.type, LTSerializeObjType.String)) {
						ReadStringFromSerializeData(data, owner, field, true);
					} else if (isTypeContains(attr.type, LTSerializeObjType.UIItem)) {
						ReadUIItemDataFromSerializeData(data, owner, field, true);
					} else if (isTypeContains(attr.type, LTSerializeObjType.MonoRef)) {
						ReadUIItemDataFromSerializeData(data, owner, field, true);
					} else if(isTypeContains(attr.type, LTSerializeObjType.CustomSerializeClass)){
						ReadCusteomDatFromSerializeData(data, owner, field, true);
					} else {
						Debug.LogError("List属性需要使用|操作符设置数组内的字段类型");
					}
				}
			}else {
				switch(attr.type) {
				case LTSerializeObjType.GameObject:
					ReadGameObjectFromSerializeData(data, owner, field, false);
					break;
				case LTSerializeObjType.Transform:
					ReadTransformFromSerializeData(data, owner, field, false);
					break;
				case LTSerializeObjType.Float:
					ReadFloatFromSerializeData(data, owner, field, false);
					break;
				case LTSerializeObjType.Int:
					ReadIntFromSerializeData(data, owner, field, false);
					break;
				case LTSerializeObjType.String:
					ReadStringFromSerializeData(data, owner, field, false);
					break;
				case LTSerializeObjType.UIItem:
					ReadUIItemDataFromSerializeData(data, owner, field, false);
					break;
				case LTSerializeObjType.MonoRef:
					ReadUIItemDataFromSerializeData(data, owner, field, false);
					break;
				case LTSerializeObjType.CustomSerializeClass:
					ReadCusteomDatFromSerializeData(data, owner, field, false);
					break;
				}
			}
		}
	}

	void ReadIntFromSerializeData(DorleRoSerializeMonos data, System.Object owner, FieldInfo field, bool isList)
	{	
		int f = data.intParams[data.intIndex++];
		this.AddToField<int>(field, owner, isList, f);
	}

	void ReadFloatFromSerializeData(DorleRoSerializeMonos data, System.Object owner, FieldInfo field, bool isList)
	{	
		float f = data.floatParams[data.floatIndex++];
		this.AddToField<float>(field, owner, isList, f);
	}

	void ReadStringFromSerializeData(DorleRoSerializeMonos data, System.Object owner, FieldInfo field, bool isList)
	{	
		string f = data.strParams[data.strIndex++];
		this.AddToField<string>(field, owner, isList, f);
	}

	void ReadTransformFromSerializeData(DorleRoSerializeMonos data, System.Object owner, FieldInfo field, bool isList)
	{	
		Transform f =data.trans[data.transIndex++];
		this.AddToField<Transform>(field, owner, isList, f);
	}

	void ReadGameObjectFromSerializeData(DorleRoSerializeMonos data, System.Object owner, FieldInfo field, bool isList)
	{	
		GameObject f = data.objs[data.objsIndex++];
		this.AddToField<GameObject>(field, owner, isList, f);
	}

	void ReadUIItemDataFromSerializeData(DorleRoSerializeMonos data, System.Object owner, FieldInfo field, bool isList)
	{	
		GameObject f = data.objs[data.objsIndex++];
		string type = data.types[data.typesIndex++];
		Type cls = null;
		if(types.ContainsKey(type)){
			cls = types[type];
		}
		if(f==null){
			return;
		}
		System.Object uiItem =  f.gameObject.GetComponent(cls);
		MethodInfo info = this.GetType().GetMethod("AddToField");

		info = info.MakeGenericMethod(cls);
		info.Invoke(this, new object[]{field, owner, isList, uiItem});
	}

	void ReadCusteomDatFromSerializeData(DorleRoSerializeMonos data, System.Object owner, FieldInfo field, bool isList)
	{	
		Type cls = field.FieldType;
		System.Object ownerTemp = field.GetValue(owner);
		if(ownerTemp == null){
			ownerTemp = Activator.CreateInstance(cls);
			field.SetValue(owner, ownerTemp);
		}
		if(isList){
			Type t = null;
			Type[] typesLink = cls.GetGenericArguments();
			if(typesLink.Length > 0)t = typesLink[0];
			System.Object item =  Activator.CreateInstance(t);
			FieldInfo[] fs = t.GetFields();
			for(int i=0;i<fs.Length;i++) {
				ReadSerializeField(data, item, fs[i]);
			}
			MethodInfo info = null;
			MethodInfo[] infos = cls.GetMethods();
			foreach(MethodInfo mi in infos){
				if(mi.Name == "Add"){
					info = mi;
					break;
				}
			}
			info.Invoke(ownerTemp, new object[]{item});
		}else{
			FieldInfo[] fs = cls.GetFields();
			for(int i=0;i<fs.Length;i++) {
				ReadSerializeField(data, ownerTemp, fs[i]);
			}
		}
	}

	public void AddToField<T>(FieldInfo field, System.Object owner, bool isList, T value){
		if(isList){
			if(field.GetValue(owner) == null){
				field.SetValue(owner, new List<T>());
			}
			System.Object list = field.GetValue(owner);
			MethodInfo info = list.GetType().GetMethod("Add");
			info.Invoke(list, new object[]{value});
		}else{
			field.SetValue(owner, value);
		}
	}
}
