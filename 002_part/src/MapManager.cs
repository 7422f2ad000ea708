/*
 * Builds the endless track as a chain of three map segments, preMap, curMap and nextMap, and moves
 * the chain forward as the player drives on. Init places the start scene as curMap, and
 * AddFirstMap attaches a first segment after it. After that, each ChangeMap call recycles preMap,
 * shifts the chain forward one slot and asks GetNextMap for a new segment, which AddMapAtMap snaps
 * onto the current segment's exit. GetNextMap picks guide, boss, transition or normal segments
 * from AssetManager based on the guide mode, the boss and theme-change flags, and the per-theme
 * counters.
 */
using UnityEngine;
using System.Collections;

public class MapManager : MonoBehaviour {

	/// <summary>
	/// Assigned in Start, so it stays null until this component's Start has run.
	/// </summary>
	public static MapManager self;
	
	//当前、上一关、下一关 地图对象
	public GameObject preMap;
	public GameObject curMap;
	public GameObject nextMap;
	
	public GameObject startScene;
	
	//踢棒子
	public GameObject[] KickItems;
	
	//彩虹的随机路
	public GameObject[] CaiHongTansRoads;
	public GameObject[] FIFARoads;
	
	/// <summary>
	/// Bonus road instances spawned by addCaiHongTrans and addFIFARoad; destroyFuliRoad destroys
	/// them and clears these references.
	/// </summary>
	private GameObject caiHongRoad = null;
	private GameObject fifaRoad = null;
	
	
	/// <summary>
	/// Name of the last road passed to ChangeMap: ChangeMap ignores a repeat of the same name, and
	/// isGeneredCurMap compares against it.
	/// </summary>
	private string nextRoadName = "";
	public int totalMapCount = 1;
	private int mapId = 0;
	private int normalMapCount = 0;//当前是第N关（本主题下每处理完技巧后就+1）
	public int themeMapCount = 0;//当前地图第N关（包括中间桥梁阶段）
	private bool isInbossScene = false; //如果在boss关卡 值==true
	private bool isShowTranslate = false; //转换新主题标识
	private string passMapReg = "";//过关数寄存
	public int themeId = 0; //1、洞穴 2、竹风 3、魔宫
	
	public Vector3 curMapStartPos;//当前关卡 入口位置
	
	private int MapCountPerScene = 18;
	public bool isAwardMap = false; // 是否是打开奖励关卡
	void Start () {
		self = this;
	}
	/// <summary>
	/// Resets a run: the start scene becomes curMap, the theme becomes the debug start theme or 1,
	/// counters and flags return to their first values, and MapRandom's cursor is rewound.
	/// </summary>
	public void Init()
	{
		curMap = Instantiate(startScene,Vector3.zero,Quaternion.identity) as GameObject;
        curMap.name = "startScene";
        curMap.SetActive(true);
        themeId = 1;
	    if(AssetManager.self.isDebug)
	    themeId = AssetManager.self.startThemeId;
	    else
	    themeId = 1;
        
        
        isInbossScene = false;
        isShowTranslate = false;
        totalMapCount = 1;
        themeMapCount = 0;
        normalMapCount =0;
        // Assigning through the property stores the count as an MD5Code-encoded string, not as a
        // plain int.
        passMapCount = 0;
        isAwardMap = false;
        AssetManager.self.guideMapId = 0;
        //初始化地图的随机参数
	    MapRandom.self.ResetMapRandom();
        //重置彩蛋
		BossManager.self.isBeatCurThemeBoss = false;
    	
        destroyFuliRoad();
	}
    
    public void destroyFuliRoad()
    {
        if(caiHongRoad!=null)
        {
            Destroy(caiHongRoad);
            caiHongRoad = null;
        }
        if(fifaRoad!=null)
        {
            Destroy(fifaRoad);
            fifaRoad = null;
        }

    }
    /// <summary>
    /// Spawns a random rainbow road turned like the player; nothing is spawned when the array is
    /// empty.
    /// </summary>
    public void addCaiHongTrans()
    {
        if(CaiHongTansRoads.Length==0)return;
        caiHongRoad = (GameObject)Instantiate(CaiHongTansRoads[Random.Range(0, CaiHongTansRoads.Length)]);
        caiHongRoad.transform.rotation = PlayerControl.self.transform.rotation;
        // Adding the player position minus the Start child's world position shifts the road so
        // that Start lands on the player; rotation is applied first because turning the road moves
        // Start.
        caiHongRoad.transform.position = caiHongRoad.transform.position +
                                        PlayerControl.self.transform.position -
                                        caiHongRoad.transform.FindChild("Start").position;

    }
    /// <summary>
    /// Works like addCaiHongTrans, but places the road 500 units above the player along its up axis
    /// and then moves the player and the main camera onto it.
    /// </summary>
    public void addFIFARoad()
    {
        if(FIFARoads.Length==0)return;
        fifaRoad = (GameObject)Instantiate(FIFARoads[Random.Range(0, FIFARoads.Length)]);
        fifaRoad.transform.rotation = PlayerControl.self.transform.rotation;
        fifaRoad.transform.position = fifaRoad.transform.position +
                                        PlayerControl.self.transform.position -
                                        fifaRoad.transform.FindChild("Start").position+
                                        PlayerControl.self.transform.up*500;
        
        // Puts the player 30 units ahead of Start along Start's forward axis and 10 units up along
        // the player's up axis, just past the road entry.
        PlayerControl.self.transform.position = fifaRoad.transform.FindChild("Start").position +
                                                fifaRoad.transform.FindChild("Start").forward * 30 + 
                                                PlayerControl.self.transform.up * 10;
        
        // The camera takes Start's position and local Euler angles.
        Camera.main.transform.position = fifaRoad.transform.FindChild("Start").position;
        Camera.main.transform.localEulerAngles = fifaRoad.transform.FindChild("Start").localEulerAngles;
        
        fifaRoad.SetActive(true);
        

    }
    /// <summary>
    /// Guide mode and test roads go through GetNextMap; otherwise the id comes from MapRandom's
    /// table for the theme, which also advances MapRandom's cursor.
    /// </summary>
    public void AddFirstMap(){
        
        if (BearGameManager.getInstance().mInf.IsGuide()||AssetManager.self.isTestRoad)
            nextMap = GetNextMap();
        else
            nextMap = AssetManager.self.GetNormalMapById(themeId, MapRandom.self.GetNextMapId(themeId) );
        
        AddMapAtMap(curMap, nextMap);
	}
	
	public int CurThemeId()
	{
	    return themeId;
	}

	public void EnterBossScene(){
		isInbossScene = true;
	}
	public void LeaveBossScene(){
		isInbossScene = false;
	}

    //判断是否是主角隧道的出口
    public bool isGeneredCurMap(string roadName){
        // True when roadName is the road that last moved the chain, so RoadStart can ignore a
        // trigger on a segment already entered.
        if(nextRoadName == roadName)
            return true;
	    else
		    return false;
	}
    //使用复活道具
	public void SurrectionPlayer(){
		// While the theme has rows left in MapRandom's current table, the chain moves forward
		// once; the time-stamped name never equals nextRoadName, so ChangeMap cannot skip it.
		if(themeMapCount < MapRandom.self.mapIndexTable.GetLength(0) - 1)
		{
			nextRoadName = "";
			Debug.Log("curMap:" + curMap + ", nextMap:" + nextMap);
			ChangeMap("_" + Time.time);
		}
		//继续大赛车开		
		Transform sp;
		if(curMap)
		{
			Debug.Log("curMap:" + curMap.name);
			// Recording curMap's name turns its own entry trigger into a no-op, so the player
			// respawns 50 units into curMap and 5 units above it without moving the chain again.
			nextRoadName = curMap.name;
			sp = curMap.GetComponent<MapNode>().StartPoint;
			PlayerControl.self.transform.rotation = sp.rotation;
			PlayerControl.self.transform.position = sp.position + 
															PlayerControl.self.transform.forward * 50 + 
															PlayerControl.self.transform.up * 5;
			PlayerControl.self.mapStartPoint = sp.position;
		}
		else if(nextMap)
		{
			Debug.Log("nextMap:" + nextMap.name);
			nextRoadName = nextMap.name;
			sp = nextMap.GetComponent<MapNode>().StartPoint;
			
			PlayerControl.self.transform.rotation = sp.rotation;
			PlayerControl.self.transform.position = sp.position + 
															PlayerControl.self.transform.forward * 50 + 
															PlayerControl.self.transform.up * 5;
			PlayerControl.self.mapStartPoint = sp.position;
			// With no curMap, the player is placed on nextMap and the chain is then advanced.
			ChangeMap("_" + Time.time);
		}

	}

	/// <summary>
	/// Decoded on every read; ++ decodes, adds one and re-encodes.
	/// </summary>
	private int passMapCount{
		get {return int.Parse( MD5Code.Decode(passMapReg));}
		set {passMapReg = MD5Code.Encode(value.ToString());}
	}

	public int getPassedMapCount()
	{
		return passMapCount;
	}
	
    /// <summary>
    /// type chooses which exit of the new curMap the next segment attaches to: 1 for EndPoint, 2
    /// for EndPoint2.
    /// </summary>
    public void ChangeMap(string roadName = "",int type = 1){

        if (nextRoadName == roadName)
            return;
        
        nextRoadName = roadName;

	    if(preMap)
	    {
		    DestroyMap(preMap);
	    }
	    // preMap is recycled before the shift, so only three segments stay live; the old curMap
	    // becomes preMap and nextMap becomes curMap.
	    preMap = curMap;
		curMap = nextMap;
		
		// The table speed is applied only while the player is below its maximum speed.
		if(PlayerControl.self.curSpeed < PlayerControl.self.speedMax)
		{
		    PlayerControl.self.curSpeed = MapRandom.self.GetMapSpeed(themeId,totalMapCount-1);
		}
        
		// While a scene load is in progress, the next segment is a scene transition map instead of
		// one from GetNextMap.
		if (SceneLoadManager.self.startLoading)
		{
			nextMap = AssetManager.self.GetSceneTranslateMap(themeId);	
			// The time suffix gives each new segment a unique name, so RoadStart's name check can
			// tell reused pooled instances apart.
			nextMap.name += "_" + Time.time;		
		}
		else
		{
	    	nextMap = GetNextMap();
	    	nextMap.name += "_" + Time.time;
		}
	    AddMapAtMap(curMap, nextMap, type);
	    passMapCount++;
    }
    
    /// <summary>
    /// Replaces both curMap and nextMap with fresh normal maps of the theme and rebuilds the chain
    /// from preMap's exit.
    /// </summary>
    public void ChangeCurMap()
    {
        DestroyMap(curMap);
        DestroyMap(nextMap);
        curMap = AssetManager.self.GetNormalMap(themeId);
        nextMap = AssetManager.self.GetNormalMap(themeId);
        AddMapAtMap(preMap, curMap);
        AddMapAtMap(curMap, nextMap);

    }

	/// <summary>
	/// Cycles themes 1, 2, 3 and back to 1, clears the boss-beaten flag and reports the new theme
	/// as passed.
	/// </summary>
	public int GetNextTheme(){
		//1,2,3
		themeId ++;
		if(themeId > 3) themeId = 1;
		BossManager.self.isBeatCurThemeBoss = false;
		BearGameManager.getInstance().mInf.ScenePassed(themeId);
		return themeId;
	}
	
	//切换主题需要增加一张过度图
	public void AddTranslateMap(int themeId){

		// Shifts the chain like ChangeMap but appends the transition map for the themeId
		// parameter, which hides the field here, and falls back to GetNextMap when none exists;
		// nextRoadName and the pass count are left unchanged.
		if(preMap)
	    {
		    DestroyMap(preMap);
	    }
	    preMap = curMap;
		curMap = nextMap;
		totalMapCount++;
		nextMap = AssetManager.self.GetSceneTranslateMap(themeId);
		if(nextMap == null) {
				nextMap = GetNextMap();	
	   	}
       
       
		
	    AddMapAtMap(curMap, nextMap);
	}

	//判断一张新图当前图的位置
	public void AddMapAtMap(GameObject cur, GameObject next,int type = 1){

		// Snaps next onto cur: next is turned to match cur's chosen exit, then moved so its
		// StartPoint sits on that exit; activation is deferred by InitMapComponent.
		MapNode curNode = cur.GetComponent<MapNode>();
		MapNode nextNode = next.GetComponent<MapNode>();
		
		Vector3 nextStartPos = Vector3.zero;
		
		Transform curEndPos = null;			//取出口位置
		if(type == 1){
			curEndPos = curNode.EndPoint;
		}
		else if(type == 2){
			curEndPos = curNode.EndPoint2;
		}
		
		// The angles are the exit's local angles plus cur's world rotation, minus next's
		// start-point local angles, which cancels the start point's own tilt inside next.
		next.transform.rotation = Quaternion.Euler(curEndPos.localEulerAngles + curNode.transform.rotation.eulerAngles - nextNode.StartPoint.localEulerAngles);
		
		nextStartPos = curEndPos.position; //入口位置取出口位置
		// The offset is read after the rotation is applied, because turning next moves its
		// StartPoint; curMapStartPos keeps this position from before the move.
		Vector3 offset = curMapStartPos = nextNode.StartPoint.position;
		next.transform.position = next.transform.position + nextStartPos - offset;

		
		StartCoroutine(InitMapComponent(next));
		
		// The award flag depends on the segment being left: theme 1 ids 26 to 28 or theme 2 ids 17
		// to 18 set it, and any other id clears it.
		if(themeId == 1 && (curNode.ID >= 26 && curNode.ID <= 28)){
			isAwardMap = true;
		}else if(themeId == 2 && (curNode.ID >= 17 && curNode.ID <= 18)){
			isAwardMap = true;
		}else{
			isAwardMap = false;
		}
	}
	
	/// <summary>
	/// After one second, activates the segment and its children, shows coins if it has an
	/// ObjectUtil, and sends EnableStartPoint, which MapNode handles by enabling its start
	/// collider.
	/// </summary>
	public IEnumerator InitMapComponent(GameObject map)
	{
		yield return new WaitForSeconds(1.0f);
		
		map.SetActiveRecursively(true);
		ObjectUtil obj = map.GetComponent<ObjectUtil>();
		if (null != obj)
		{
			obj.ShowCoins();
		}
		map.SendMessage("EnableStartPoint");
	}
	
	
	
	/// <summary>
	/// Chooses by priority: test road, then guide, then boss scene, then a pending theme change,
	/// then normal play.
	/// </summary>
	private GameObject GetNextMap()
	{
	    if(AssetManager.self.isTestRoad)
	    {
	        return AssetManager.self.GetNormalMap(themeId);
	    }
	    
	    GameObject b;
	    
	    if(BearGameManager.getInstance().mInf.IsGuide())
		{
			b = AssetManager.self.GetGuideMap();
		}
		else
		{
		    if(isInbossScene) //如果临近boss
		    {
		        b = AssetManager.self.GetBossMap(themeId);
		        if( b == null)
		            b = AssetManager.self.GetNormalMap(themeId);
		            
			    // Boss segments still count toward themeMapCount.
			    themeMapCount++;
			}
			else if(isShowTranslate)
			{
		        // A theme change resets totalMapCount and consumes the flag; the first argument is
		        // read before GetNextTheme advances themeId, so the transition runs from the old
		        // theme to the new one.
		        totalMapCount = 0;
		        isShowTranslate = false;
				b = AssetManager.self.GetTransitionMap(themeId,GetNextTheme());

				// This check sees the new theme, so entering theme 2 lowers the player's minimum
				// height by 1200.
				if(themeId == 2) PlayerControl.self.minHeight -= 1200.0f;
			}
			else
			{
				
			    // The boss starts only in theme 1, once themeMapCount reaches the first table's
			    // row count minus one (16 rows, so at 15), and only if the player has not beaten
			    // it.
			    if( themeMapCount >= MapRandom.self.mapIndexTable1.GetLength(0)-1  && !PlayerControl.self.isDefeatBoss  && themeId == 1)
		        {
		            b = AssetManager.self.GetBossStartMap(themeId);
		            BossManager.self.StartBoss(BossState.EnterScene);
		        }
		        else
		        {
				    totalMapCount++;
			        b = AssetManager.self.GetNormalMap(themeId);
		        }

			    normalMapCount++;
			    themeMapCount++;
		    }
        }
		
		// A null result falls back to a normal map with a random id from 1 to 9, because integer
		// Random.Range excludes its upper bound.
		if(b == null)
			b = AssetManager.self.GetNormalMapById(themeId,Random.Range(1,10));
		
		return b;
	}
	private void EnterBossMode(){
	
	}

	/// <summary>
	/// Theme 1 wraps back to 3.
	/// </summary>
	public int PreThemeId(){
		if(themeId > 1) return themeId - 1;
		else return 3;
	}
	
	//gameover时销毁所有场景片段
	public void DestroyAll()
	{
	    // Recycles all three segments, then resets the theme, count and references so Init can
	    // rebuild.
	    DestroyMap(preMap);
	    DestroyMap(curMap);
		DestroyMap(nextMap);
		themeId = 1;
		
		totalMapCount = 0;
		preMap = null;
		curMap = null;
		nextMap = null;
	}
	
	/// <summary>
	/// In test road mode the object is destroyed and the local is cleared, so the pooling step
	/// below is skipped; otherwise the segment is deactivated and returned to AssetManager's pool.
	/// A garbage collection is scheduled one second later either way.
	/// </summary>
	private void DestroyMap(GameObject map)
	{
	    if(AssetManager.self.isTestRoad)
        {
            Destroy(map);
            map = null;
        }
            
	    if(map != null)
	    {
	        map.SetActive(false);
	        AssetManager.self.addObject(map);
	    }

	    map = null;
	    Invoke("DelayToGC",1.0f);
	}
	
	private void DelayToGC(){
	    System.GC.Collect();
	}
	
	private IEnumerator DestroyMapDelay(GameObject map)
	{
        yield return new WaitForSeconds(1.0f);
        
        AssetManager.self.addObject(map);
        map = null;
	}
	
	/// <summary>
	/// When nextMap's id is above 3, it is recycled and replaced by map id 0 of the theme, attached
	/// at curMap's exit.
	/// </summary>
	public void CheckNextMapForFly()
	{
	    if(nextMap.GetComponent<MapNode>().ID > 3)
	    {
	        DestroyMap(nextMap);
	        nextMap = AssetManager.self.GetNormalMapById(themeId,0);
		    AddMapAtMap(curMap, nextMap);
	    }
	}
	
	/// <summary>
	/// Instantiates a random prefab from KickItems; RandomObstacle parents and places it.
	/// </summary>
	public GameObject GetKickItem()
	{
	    return (GameObject)Instantiate(KickItems[Random.Range(0, KickItems.Length)]);
	}
	/// <summary>
	/// Makes the next GetNextMap call insert the transition to the following theme.
	/// </summary>
	public void ShowTranslateMap(){
		isShowTranslate = true;
	}
}
