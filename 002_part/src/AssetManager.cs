/*
 * Pools road segments and pickups for a running game. Road prefabs are instantiated, deactivated,
 * parked at a far point and filed in one dictionary per theme, keyed by name. They are handed out
 * by name and re-filed when returned. On enable the component fills a coin pool and loads the
 * starting theme's roads from Resources while reporting progress to the loading screen. A theme
 * switch destroys the old theme's pooled roads and boss roads, then loads the next theme's roads.
 * getObject is the shared lookup that every map getter goes through.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class AssetManager : MonoBehaviour
{
    public bool isShowStartScene = true;
    public bool isTestRoad = false; //有道具road
    public bool isDebug = false;
    public bool isShowRoadName = false;
    /// <summary>
    /// Set in Awake. Other scripts, and GetNormalMap itself, reach the single instance through it.
    /// </summary>
    public static AssetManager self;
    public GameObject[] MapList;
    public GameObject[] GuideMapList;
    public GameObject[] BossMapList;
    /// <summary>
    /// Boss roads made by getObject are tracked here so that RemoveAndLoadMapAsset can destroy them
    /// on a theme switch.
    /// </summary>
    List<GameObject> bossRoadPool;

    public GameObject[] TranslateMapList;
    public GameObject[] SceneTranslateList;

    public GameObject PropCoin;
    public GameObject puzzlePrefab;
    public GameObject jewelPrefab;
    public GameObject moonCakePrefab;
    public GameObject pineapplePrefab;
    public GameObject bananaPrefab;
    public GameObject lollipopPrefab;
    //All model production
    public GameObject pineapplePrefabNew;
    public GameObject strawberryPrefabNew;
    public GameObject orangePrefabNew;
    public GameObject redEnvelope;
    public GameObject shoesPrefab;
    /// <summary>
    /// Awake creates only the keys "1" to "3". Each list holds the names of the MapList roads
    /// flagged isCurve for that theme.
    /// </summary>
    Dictionary<string, List<string>> curveRoadNames;

    GameObject[] Coins;
    bool[] CoinUsed;
    /// <summary>
    /// Number of coins that InitCoin creates up front.
    /// </summary>
    static int MaxCoinNum = 100;

    private int countThemes = 0;
    /// <summary>
    /// These four arrays are indexed by ThemeID minus one, for up to six themes. countInTheme
    /// counts ordinary maps and circleInTheme counts maps with a transition type.
    /// </summary>
    private int[] countInTheme = new int[6];
    private int[] circleInTheme = new int[6];
    private int[] indexStart = new int[6];		//每个主题第一个地图 的位置
    private int[] indexTransition = new int[6];	//转场地图 的位置
    public int curMapId = 0;
    public int startThemeId = 1;

    private int[] ids = new int[3] { 0, 7, 1 };

    public Dictionary<string, List<GameObject>> dics;

    public Dictionary<string, List<GameObject>>[] dicArrys;
    /// <summary>
    /// Pooled objects are parked at this point while idle.
    /// </summary>
    Vector3 initLocation;
    void Awake()
    {
        self = this;
        int i = 0;
        curveRoadNames = new Dictionary<string, List<string>>();

        for (i = 1; i <= 3; i++)
        {
            List<string> names = new List<string>();
            curveRoadNames.Add(i.ToString(), names);
        }

        // A single pass over MapList fills the per-theme indexes and counters. Entries without a
        // MapNode are skipped.
        for (i = 0; i < MapList.Length; i++)
        {
            var node = MapList[i].GetComponent<MapNode>();
            if (node == null)
            {
                continue;
            }

            //标记每个主题第一个地图 的位置
            if (node.ID == 1)
            {
                indexStart[node.ThemeID - 1] = i;
            }
            //标记转场地图 的位置
            if (node.transitionType != 0)
            {
                // Only the first transition map found for each theme is recorded; a later one is
                // ignored once the slot is non-zero.
                if (indexTransition[node.ThemeID - 1] == 0)
                {
                    indexTransition[node.ThemeID - 1] = i;
                    print("indexTransition:" + indexTransition[node.ThemeID - 1]);
                }
            }

            if (node.isCurve)
            {
                curveRoadNames[node.ThemeID.ToString()].Add(node.name);
            }

            if (node.transitionType == 0)
            {
                //计数该主题 的地图
                if (node.ThemeID == 2)
                    Debug.Log(node.gameObject.name);
                countInTheme[node.ThemeID - 1] += 1;
            }
            else
            {
                //计数循环地图
                circleInTheme[node.ThemeID - 1] += 1;
            }
        }

        //获取有几个主题
        for (i = 0; i < countInTheme.Length; i++)
        {
            if (countInTheme[i] != 0)
                countThemes = i + 1;
        }
        dics = new Dictionary<string, List<GameObject>>();
        dicArrys = new Dictionary<string, List<GameObject>>[6];
        for (i = 0; i < 6; i++)
        {
            dicArrys[i] = new Dictionary<string, List<GameObject>>();
        }

        bossRoadPool = new List<GameObject>();
        // Set here because addObject, PutbackCoin and the instantiation calls all park objects at
        // (1000,1000,1000).
        initLocation = Vector3.one*1000;
        // addObject parents the theme holders under this cached transform, so Awake must run
        // before anything is pooled.
        trans  = transform;
       
    }
    /// <summary>
    /// Indexed by theme minus one. It gives how many Road_&lt;theme&gt;_&lt;i&gt; prefabs are
    /// loaded or destroyed for that theme.
    /// </summary>
    public int[] sceneMapNum;//场景中地图的个数
    void OnEnable()
    {
        // InitCoin sets up coinList and the Coins holder before its first yield, so GetCoin and
        // PutbackCoin can be used as soon as OnEnable returns.
        StartCoroutine(InitCoin());
        if (isDebug)
        {
            // In debug mode the chosen start theme is loaded; otherwise theme 1 is always loaded
            // first.
            StartCoroutine("LoadSceneAsset", startThemeId);
        }
        else
        {
            StartCoroutine("LoadSceneAsset", 1);
        }
    }

     /// <summary>
     /// Loads the scene asset.
     /// </summary>
    IEnumerator LoadSceneAsset(int sceneId)
    {
        // Loads Road_<id>_1 to Road_<id>_N from the Resources folder "scene<id>" and pools each
        // one, yielding a frame per road.
        Debug.Log("LoadSceneAsset : " + sceneId);
        int mapNum = sceneMapNum[sceneId - 1];
        for (int i = 1; i <= mapNum; i++)
        {
            GameObject go = (GameObject)Resources.Load("scene" + sceneId + "/Road_" + sceneId + "_" + i, typeof(GameObject)) as GameObject;
            GameObject go2 = (GameObject)Instantiate(go);
            addObject(go2);
            go = null;
            yield return 1;
            // Progress runs from 0.3 up to 0.95. For example, with mapNum 10 and i = 5 it reports
            // 0.3 + 0.65·5/10 = 0.625.
            MapLoading.self.SetProgress(0.3f + 0.65f * i / mapNum);
        }
        // Guide roads are pooled only while the player is in the guide.
        if(BearGameManager.getInstance().mInf.IsGuide()){
            for (int i = 0; i < GuideMapList.Length; i++)
            {
                GameObject go2 = (GameObject)Instantiate(GuideMapList[i]);
                addObject(go2);
                yield return 1;
            }
        }
        
        for (int i = 0; i < TranslateMapList.Length; i++)
        {
            GameObject go2 = (GameObject)Instantiate(TranslateMapList[i]);
            addObject(go2);
            yield return 1;
            // Because i stops at length minus one, the last report is just under 1. With 4
            // transition maps it is 0.95 + 0.05·3/4 = 0.9875.
            MapLoading.self.SetProgress(0.95f+0.05f*i/TranslateMapList.Length);
        }
        // Once everything is pooled, unreferenced assets are released and a collection is forced.
        // Only then is the game manager told that loading finished.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        BearGameManager.getInstance().mInf.LoadSceneAsset();
    }

    /// <summary>
    /// assetmanager全部实例化及obj

    /// </summary>
    IEnumerator initObjects()
    {
        MapNode node;
        GameObject go;
        for (int i = 0; i < GuideMapList.Length; i++)
        {
            node = GuideMapList[i].GetComponent<MapNode>();
            go = (GameObject)Instantiate(GuideMapList[i], initLocation, Quaternion.identity);
            yield return 1;
            addObject(go);
        }
        for (int i = 0; i < BossMapList.Length; i++)
        {
            node = BossMapList[i].GetComponent<MapNode>();
            go = (GameObject)Instantiate(BossMapList[i], initLocation, Quaternion.identity);
            yield return 1;
            addObject(go);
        }
        int MapListLenth = MapList.Length;
        for (int i = 0; i < MapListLenth; i++)
        {
            node = MapList[i].GetComponent<MapNode>();
            int num = InstantiateNum(node);
            for (int j = 0; j < num; j++)
            {
                go = (GameObject)Instantiate(MapList[i], initLocation, Quaternion.identity);
                yield return 1;
                addObject(go);
            }
            yield return 1;
        }
        BearGameManager.getInstance().mInf.ShowMainUI();
        yield return 0;
    }

    private int InstantiateNum(MapNode mapnode)
    {
        // Returns 1 for every node, so each MapList prefab gets exactly one pooled copy.
        int num = 1;
        return num;
    }

    IEnumerator InitCoin()
    {
        Debug.Log("InitCoin");
        // Creates a "Coins" holder under this object and then MaxCoinNum coins, one per frame,
        // each pooled through PutbackCoin.
        CoinsTR = new GameObject("Coins");
        CoinsTR.transform.parent = transform;
        coinList = new List<GameObject>();
        for (int i = 0; i < MaxCoinNum; i++)
        {
            GameObject g = (GameObject)GameObject.Instantiate(PropCoin, initLocation, Quaternion.identity);
            PutbackCoin(g);
            yield return 1;
        }
        yield return 1;
    }

    public void PutbackCoin(GameObject coin)
    {
        // Resets the name, hides the coin and parks it, so a reused coin carries no state from its
        // last use.
        coin.name = "coin";
        coin.SetActive(false);
        coin.transform.position = initLocation;
        if (CoinsTR != null)
            coin.transform.parent = CoinsTR.transform;
        coinList.Add(coin);
    }

    public GameObject GetCoin()
    {
        GameObject g;
        // Takes the coin at the front of the list. If the list is empty or the front entry was
        // destroyed, a new coin is instantiated instead.
        if (coinList.Count > 0 && coinList[0])
        {
            g = coinList[0];
            coinList.RemoveAt(0);
            g.SetActive(true);
        }
        else
        {
            g = (GameObject)GameObject.Instantiate(PropCoin);
            if (CoinsTR != null)
                g.transform.parent = CoinsTR.transform;
        }
        return g;
    }
    /*类似内存池操作，对数据加载进行优化*/
    public void addObject(GameObject _obj)
    {
        if (_obj.name == "startScene")
            Destroy(_obj);

        // Deactivates and parks the object before filing it.
        _obj.SetActiveRecursively(false);
        _obj.transform.position = initLocation;
        // Strips the suffix that Instantiate appends. For example, "Road_2_5(Clone)" becomes
        // "Road_2_5".
        if (_obj.name.IndexOf("(") > 0)
        {
            _obj.name = _obj.name.Substring(0, _obj.name.IndexOf("("));
        }
        string _tag = _obj.name;
        string[] array = _tag.Split('_');
        // A name with no underscore is not filed in any pool.
        if (array.Length == 1)
            return;
        // The second underscore part must be an integer from 1 to 6, because it indexes both
        // dicArrys and the "Map<id>" holder.
        int id = int.Parse(array[1]);
        // A holder named "Map<id>" is created under this object the first time a theme's road is
        // pooled.
        Transform trs = trans.FindChild("Map" + id);
        if (trs == null)
        {
            trs = new GameObject("Map" + id).transform;
            trs.parent = trans;
        }
        _obj.transform.parent = trs;
        // tmpList is a shared field that serves only as the out target of this lookup.
        if (dicArrys[id - 1].TryGetValue(_tag, out tmpList))
        {
            // An instance that is already in the list is destroyed rather than added a second
            // time.
            if (tmpList.Contains(_obj))
            {
                Destroy(_obj);
                print(_obj+"already exist");
            }
            else
            {
                tmpList.Add(_obj);
            }
        }
        else
        {
            tmpList = new List<GameObject>();
            tmpList.Add(_obj);
            dicArrys[id - 1].Add(_tag, tmpList);
        }
    }
     List<GameObject> tmpList;
     Transform trans;
     public GameObject getObject(string _tag)
    {
        // Sources are tried in order: the theme pool, the boss prefabs, the scene-switch prefabs,
        // then Resources.
        Debug.Log("Get_Road_Name = " + _tag);
        GameObject obj = null;
        // The theme comes from the second name part. For example, "Road_3_7" gives 3 and looks in
        // dicArrys[2].
        int theme = int.Parse(_tag.Split('_')[1]);
        if (dicArrys != null&&dicArrys[theme - 1].TryGetValue(_tag, out tmpList))
        {
            if (tmpList != null && tmpList.Count > 0)
            {
                // The front instance is removed from the list before it is checked. A destroyed
                // entry is therefore dropped and the search falls through to the other sources.
                obj = tmpList[0];
                tmpList.RemoveAt(0);

                if (obj)
                {
                    // The road is detached from its Map holder and activated before it is
                    // returned.
                    obj.transform.parent = null;
                    obj.SetActive(true);
                    return obj;
                }
            }
        }
        // Boss prefabs are matched by exact name. A fresh instance is made and recorded in
        // bossRoadPool.
        int num = BossMapList.Length;
        for (int i = 0; i < num; i++)
        {
            if (BossMapList[i] == null)
            {
                continue;
            }
            if (BossMapList[i].name == _tag)
            {
                obj = (GameObject)Instantiate(BossMapList[i], initLocation, Quaternion.identity);
                obj.SetActive(true);
                if (bossRoadPool != null)
                    bossRoadPool.Add(obj);
                return obj;
            }

        }
        // Scene-switch roads are always freshly instantiated and are not tracked anywhere.
        num = SceneTranslateList.Length;
        for (int i = 0; i < num; i++)
        {
            if (SceneTranslateList[i] == null)
            {
                continue;
            }
            if (SceneTranslateList[i].name == _tag)
            {
                obj = (GameObject)Instantiate(SceneTranslateList[i], initLocation, Quaternion.identity);
                obj.SetActive(true);
                return obj;
            }
        }

        #region droute

        // As a last resort the road is loaded from "scene<theme>/<tag>". The method returns null
        // if nothing matched.
        GameObject _prefab = (GameObject)Resources.Load("scene" + theme + "/" + _tag, typeof(GameObject)) as GameObject;
        if (_prefab)
        {
            obj = (GameObject)Instantiate(_prefab);
            obj.SetActive(true);
        }
        _prefab = null; Resources.UnloadUnusedAssets();
        if (obj != null)
            return obj;
        return null;
        #endregion
    }
     public GameObject GetMap(int type,int id)
     {
         // Offsets from the theme's first map, so id 0 returns the map whose ID is 1. For example,
         // indexStart[1] = 12 and id 3 give MapList[15].
         int idIndex = indexStart [type - 1] + (id);
         Debug.Log(idIndex);
         return MapList [idIndex];
     }

     /// <summary>
     /// 获取主题的最大数量
     /// </summary>
     /// <returns>The max theme.</returns>
    public int GetMaxTheme()
    {
        return 6;
    }
    public int GetMaxSubID(int type)
    {
        // Counts only ordinary maps of the theme, not transition ones.
        return countInTheme[type - 1];
    }

    /// <summary>
    /// Gets the next map identifier.
    /// </summary>
    /// <returns>The next map identifier.</returns>
    /// <param name="theme">Theme.</param>
    public int GetNextMapId(int theme)
    {
        print("GetNextMapId:" + theme);
        int day = 0;
        // The integer Random.Range excludes its upper bound. Tencent mode therefore gives 1 to 3,
        // and otherwise the result runs from 1 to the theme's map count.
        if (Master.gameMode == GameMode.tencentGameMode)
        {
            return UnityEngine.Random.Range(1, 4);
        }
        day = UnityEngine.Random.Range(1, GetMaxSubID(theme) + 1);
        return day;
    }
    private int id = -1;
    private int tencentDebugMapId = 0;
    /// <summary>
    /// 获取一个普通地图。
    /// </summary>
    /// <returns>The normal map.</returns>
    /// <param name="themeId">Theme identifier.</param>
    public GameObject GetNormalMap(int themeId)
    {
        // Test-road mode cycles through MapList. The counter is incremented before use, so the
        // cycle starts at index 1 and each map is a new, unpooled instance.
        if (self.isTestRoad)
        {
            tencentDebugMapId++;
            return Instantiate(MapList[tencentDebugMapId % MapList.Length]) as GameObject;
        }
        else
        {
            if (Master.gameMode == GameMode.tencentGameMode)
            {
                id = UnityEngine.Random.Range(1, 4);
            }
            else
            {
                id = MapRandom.self.GetNextMapId(themeId);
                // A negative id from MapRandom signals a theme switch. The loader is flagged and
                // the theme's scene-switch road is returned instead.
                if (id < 0)
                {
                    SceneLoadManager.self.startLoading = true;
                    return self.GetSceneTranslateMap(themeId);
                }
            }
            return getObject("Road_" + themeId + "_" + id);
        }
    }
    public GameObject GetNormalMapById(int themeId, int id = 1)
    {
        return getObject("Road_" + themeId + "_" + id);
    }
    /// <summary>
    /// Position in GuideMapList of the next guide road to hand out.
    /// </summary>
    public int guideMapId = 0;
    /// <summary>
    /// 获取一个新手地图资源.
    /// </summary>
    /// <returns>The guide map.</returns>
    public GameObject GetGuideMap()
    {
        // Once every guide road has been handed out, the current theme's normal roads are returned
        // instead.
        if (guideMapId == GuideMapList.Length)
        {
            return GetNormalMap(MapManager.self.CurThemeId());
        }
        else
        {
            return getObject(GuideMapList[guideMapId++ % GuideMapList.Length].name);
        }
    }
    public GameObject GetCurveMap(int themeId)
    {
        // Picks a random curve road for the theme. It returns null when the theme has no curve
        // roads or has no key.
        string _themeId = themeId.ToString();
        List<string> tempList;
        curveRoadNames.TryGetValue(_themeId, out tempList);
        if (tempList != null && tempList.Count > 0)
        {
            string mapName = tempList[UnityEngine.Random.Range(0, tempList.Count)];
            return getObject(mapName);
        }

        return null;
    }
     /// <summary>
     /// 获取一个boss地图
     /// </summary>
     /// <returns>The boss map.</returns>
     /// <param name="themeId">Theme identifier.</param>
    public GameObject GetBossMap(int themeId)
    {
        // BossMapList holds two entries per theme: the start road at 2·(theme−1) and the boss road
        // after it. Theme 2 uses index 3 here.
        return getObject(BossMapList[(themeId - 1) * 2 + 1].name);
    }
    /// <summary>
    /// 获取一个boss出现的起点地图
    /// </summary>
    /// <returns>boss地图</returns>
    /// <param name="themeId">主题标志</param>
    public GameObject GetBossStartMap(int themeId)
    {
        // This is the boss start road. Theme 2 uses index 2.
        return getObject(BossMapList[(themeId - 1) * 2].name);
    }
    /// <summary>
    /// 获取一个场景切换地图
    /// </summary>
    /// <returns>The scene translate map.</returns>
    /// <param name="themeId">Theme identifier.</param>
    public GameObject GetSceneTranslateMap(int themeId)
    {
        // SceneTranslateList holds one road per theme, at index theme minus one.
        return getObject(SceneTranslateList[themeId - 1].name);
    }
    /// <summary>
    /// 增加动态加载，提升性能
    /// </summary>
    /// <returns>The transition map.</returns>
    /// <param name="curType">Current theme identifier.</param>
    /// <param name="nextType">Next theme identifier.</param>
    public GameObject GetTransitionMap(int curType,int nextType)
    {
        // The road is chosen by curType alone; nextType does not affect the result.
        return getObject(TranslateMapList[curType - 1].name);
    }

    public GameObject CreatePuzzle()
    {
        GameObject go = (GameObject)Instantiate(puzzlePrefab);
        return go;
    }

    public GameObject createJewelObj()
    {
        return Instantiate(jewelPrefab) as GameObject;
    }

    public GameObject createMoonCakeObj()
    {
        return Instantiate(moonCakePrefab) as GameObject;
    }

    public bool CanCreateMoonCakeObj()
    {
        // Lets callers check that the optional prefab is assigned before they call
        // createMoonCakeObj.
        return moonCakePrefab != null;
    }

    public GameObject createShoesObj()
    {
        return Instantiate(shoesPrefab) as GameObject;
    }
    public bool CanCreateShoesObj()
    {
        // Lets callers check that the optional prefab is assigned before they call createShoesObj.
        return shoesPrefab != null;
    }
    public GameObject CreatePineappleObjNew()
    {
        return Instantiate(pineapplePrefabNew) as GameObject;
    }
    public GameObject CreateStrawBerryNew()
    {
        return Instantiate(strawberryPrefabNew) as GameObject;
    }
    public GameObject CreateOrangeObjNew()
    {
        return Instantiate(orangePrefabNew) as GameObject;
    }
    public GameObject CreatePineappleObj()
    {
        return Instantiate(pineapplePrefab) as GameObject;
    }

    public GameObject CreateBananaObj()
    {
        return Instantiate(bananaPrefab) as GameObject;
    }

    public GameObject CreateLollipop()
    {
        return Instantiate(lollipopPrefab) as GameObject;
    }

    public GameObject CreateRedEnvelope()
    {
        return Instantiate(redEnvelope) as GameObject;
    }
    List<GameObject> coinList;
    GameObject CoinsTR;
    public static int createIndex = 0;
    public static int destroyIndex = 0;
    int preThemeId;
    int nextThemeId;
    /// <summary>
    /// Removes the and load scene map.
    /// </summary>
    public void RemoveAndLoadSceneMap(int _pre, int _next)
    {
        // The themes are stored in fields because the coroutine is started by name and takes no
        // arguments.
        preThemeId = _pre;
        nextThemeId = _next;
        StartCoroutine("RemoveAndLoadMapAsset");
    }

   IEnumerator RemoveAndLoadMapAsset()
    {
        //从一个主题对象中
        GameObject _destroyGo;
        // Destroys the old theme's idle pooled roads one per frame. Roads currently handed out are
        // not in the lists and are left alone.
        Dictionary<string, List<GameObject>> dic = dicArrys[preThemeId - 1];
        List<GameObject> ListGo;
        for (int i = 1; i <= sceneMapNum[preThemeId - 1]; i++)
        {
            if (dic.TryGetValue("Road_" + preThemeId + "_" + i, out ListGo))
            {
                while (ListGo.Count > 0)
                {
                    _destroyGo = ListGo[0];
                    ListGo.RemoveAt(0);
                    Destroy(_destroyGo);
                    yield return 1;
                }
            }
        }
        // Every boss road created by getObject is destroyed, whatever its theme.
        while (bossRoadPool.Count > 0)
        {
            _destroyGo = bossRoadPool[0];
            // A destroyed entry is dropped from the pool and the loop moves on.
            bossRoadPool.RemoveAt(0);
            if (_destroyGo == null) continue;
            Destroy(_destroyGo);
            yield return 1;
        }
        // The next theme's roads are loaded and pooled in the same way LoadSceneAsset does it.
        for (int i = 1; i <= sceneMapNum[nextThemeId - 1];i++)
         {
             GameObject go = (GameObject)Resources.Load("scene" + nextThemeId + "/Road_" + nextThemeId + "_" + i, typeof(GameObject)) as GameObject;
             GameObject go2 = (GameObject)Instantiate(go);
             yield return 1;
             self.addObject(go2);
             go = null;
         }
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        // Tells SceneLoadManager that the new theme's roads are ready, after unused assets have
        // been released.
        SceneLoadManager.self.OnSceneMapLoaded();
    }
}
