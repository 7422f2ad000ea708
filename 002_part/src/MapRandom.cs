/*
 * Decides which map id comes next within a theme and at what speed. Each theme has a row table of
 * [type, id, speed]: type 0 uses the id directly, and type 1 picks a random entry from the
 * comma-separated list at mapTable[id-1]. GetNextMapId walks the rows with the SceneMapId cursor
 * and avoids repeating the last id, and GetMapSpeed reads the speed of the row last consumed. When
 * a table runs out, the theme's loop counter rises, and later speeds become fixed or grow with
 * each loop.
 */
using UnityEngine;
using System;
using System.Collections;

public class MapRandom : MonoBehaviour
{

	//第一个主题地图
	public int[,] mapIndexTable1 = new int[,]{{1,1,200},{1,1,202},{1,7,204},{1,8,180},{1,10,200},{1,2,206},{1,2,208},{1,6,214},
												{1,3,216},{1,3,216},{1,4,218},{1,4,220},{1,4,222},{1,5,226},{1,9,220},{1,6,228}};

	//[类型,地图序号,地图速度]
	//type0: 序号 1～8
	//type1：序号 2～7 可以随机
	//type2: 序号 1～8
	//type3：序号 2～7 可以随机
	private string[] mapTable1 = new string[]
	{
		"1,3,5,6",
		"5,6,7,9,10,11",
		"12,13,15,17,11,32",
		"8,18,19,20,21,20",
		"27",
		
		"29,30,31,32",
		"32,9,10",
		"4,16,11,32",
		"23,14,16,10",
		"24,25,32,27"};

	//第二个主题地图

	//type 类别(0:确定值 1:地图随机),  配置id， 速度
	public int[,] mapIndexTable2 = new int[,]{
		{0,1,240},{1,10,240},{1,2,250},{1,3,250},{1,8,250},{1,3,250},{1,4,250},{1,1,260},
		{0,15,260},{1,5,260},{1,5,270},{1,5,270},{1,6,270},{1,6,280},{1,6,280},{1,6,280},
		{0,23,290}};
		
	private string[] mapTable2 = new string[]{
		"18,20","16,17,2,5,27","2,3,4,10,25,32,19","5,6,7,11,28,29","8,9,10,11,12,13,14,31","12,13,14",
		"1","23,8,9,30","15,26,22","21,33,34"
	};
	//第三个主题地图

	//type 类别(0:确定值 1:地图随机),  配置id， 速度
	public int[,] mapIndexTable3 = new int[,]{
		{0	,1,300},
		{0	,2,300},
		{1	,3,300},
		{0	,4,300},
		{1	,4,300},
		{1	,4,300},
		{0	,7,300},
		{1	,1,300},
		{1	,4,300},
		{1	,4,290},
		{1	,4,300},
		{0	,9,290},
		{1	,5,290},
		{1	,5,300},
		{0	,13,300},
		{1	,1,300},};
		
	private string[] mapTable3 = new string[]{
		"16,18,15","2","3,7","4,5,6,7,8,12,20,21,22,23,17,14","9,10,11,13,22",
		"1"
	};
	

	//奖励物品随机模型
	private string[,] dropTable =new string[,]{
		{"1","5","5"},
		{"2","5","5"},
		{"3","3","2"},
		{"4","3","2"}
	};
	private int[] dropConfig = new int[]{10,12,14};
	private string[] itemTable = new string[]{"药瓶","钱","安全毛"}; //万能药瓶，回到安全位置，免疫伤害
	private string[] cardTable = new string[]{"熊大卡一","熊大卡二","熊大卡三","熊大卡四","熊二卡一","熊二卡二"}; 	//卡种随机
	
	/// <summary>
	/// Cards already handed out by mapDropItem, so a card is not dropped again.
	/// </summary>
	private ArrayList ownCard = new ArrayList();
	//地图随机器
	
	//type 类别(0:确定值 1:地图随机),  配置id， 速度
	public int[,] mapIndexTable = null;
	
	private string[] mapTable = null;
	private int mapIndex = 0;
	private int nextMapIndex = 0;
	private int sceneIndex = 0;
	/// <summary>
	/// Starts at -1 because the table ids are all positive, so the first id is never treated as a
	/// repeat.
	/// </summary>
	private int lastMapIndex = -1;
	
	public static MapRandom self;
	/// <summary>
	/// Cursor into the current table, pointing at the next row GetNextMapId reads.
	/// </summary>
	public int SceneMapId = 0;//当前地图顺序
	private void Start()
	{
		self = this;
        sceneLoopCount = new int[3];
	}
	
	private void uploadPayInfo()
	{
		string filename = "Imei Uid paySum";
	}
	
	
	private void connectServer(){
	    
	}
	
	/// <summary>
	/// Rolls an id for every row of the current table and prints each one; only the last roll
	/// remains in nextMapIndex.
	/// </summary>
	private void MapIndexRandom()
	{
		sceneIndex = 0;
		//随机地图
		for(int i = 0;i< mapIndexTable.GetLength(0);i++)
		{
			sceneIndex ++ ;
			if(mapIndexTable[i,0] == 0)//确定值
			{
				nextMapIndex = mapIndexTable[i,1];
			}
			else if(mapIndexTable[i,0] == 1)//地图随机
			{
				int index = mapIndexTable[i,1] - 1;
				if(index < mapTable.Length)
				{
					string strChild = mapTable[index];
					string[] singleElement = strChild.Split(","[0]);
					int length = singleElement.Length;
					int j = UnityEngine.Random.Range(0,length);
					nextMapIndex = int.Parse(singleElement[j]); 
				}
			}
			print("sceneIndex: " + sceneIndex + "   nextMapIndex: "+ nextMapIndex);
		}
	}

	//通过主题和当前地图id取出下一个地图id号
	public int GetNextMapId(int themeId)
	{
		
		if(themeId == 1)
		{
			mapIndexTable = mapIndexTable1;
			mapTable = mapTable1;
		}
		else if(themeId == 2)
		{
			mapIndexTable = mapIndexTable2;
			mapTable = mapTable2;
		}
		else if(themeId == 3)
		{
			mapIndexTable = mapIndexTable3;
			mapTable = mapTable3;
		}

		int nextId = 1;
		// Past the last row, the theme's loop count rises and the cursor rewinds; debug builds
		// restart at row 0 immediately, and other builds return -1.
		if(SceneMapId >= mapIndexTable.GetLength(0))
		{
		    sceneLoopCount[themeId-1]++;
		    
			SceneMapId = 0;
			
			if(AssetManager.self.isDebug)
				return GetNextMapId(themeId);
			else
				return -1;
		}
		else
		{
			if(mapIndexTable[SceneMapId,0] == 0)//确定值
			{
				nextId = mapIndexTable[SceneMapId,1];
			}
			else if(mapIndexTable[SceneMapId,0] == 1)//地图随机
			{
				// Example: theme 1 row 2 is {1,7,204}, so index 6 picks one of 32, 9 or 10 from
				// mapTable1; if the index falls outside mapTable, nextId stays 1.
				int index = mapIndexTable[SceneMapId,1] - 1;
				if(index < mapTable.Length)
				{
					string strChild = mapTable[index];
					string[] singleElement = strChild.Split(","[0]);
					int length = singleElement.Length;
					int j = UnityEngine.Random.Range(0,length);
					nextId = int.Parse(singleElement[j]); 
				}
			}
			
			// On a repeat, the cursor steps back one row and that row is rolled instead; at row 0
			// the repeat is returned and the cursor stays put.
			if(nextId == lastMapIndex)
			{
				if(SceneMapId> 0)
				{
					SceneMapId--;
					nextId = GetNextMapId(themeId);
				}
			}
			else
			{
		    	// Only a fresh id advances the cursor and becomes the id to avoid next time.
		    	SceneMapId++;
		    	lastMapIndex = nextId;
			}
			return nextId;
		}
	}
	
	//通过主题和当前地图id取出下一个地图速度
	public int GetMapSpeed(int themeId,int mapId)
	{
		// Once a theme's table has wrapped, themes 1 and 2 run at 300, and theme 3 runs at 300
		// plus 20 per loop, capped at 400 (3 loops give 360, 5 or more give 400).
		if(themeId == 1)
		{
		    if(sceneLoopCount[themeId-1] > 0) return 300;
			mapIndexTable = mapIndexTable1;
			mapTable = mapTable1;
		}
		else if(themeId == 2)
		{
		    if(sceneLoopCount[themeId-1] > 0) return 300;
			mapIndexTable = mapIndexTable2;
			mapTable = mapTable2;
		}
		else if(themeId == 3)
		{
		    if(sceneLoopCount[themeId-1] > 0) return Mathf.Min(400,300+sceneLoopCount[themeId-1]*20);
			mapIndexTable = mapIndexTable3;
			mapTable = mapTable3;
		}
		    
		// Otherwise the speed comes from the row last consumed, or from row 0 before any:
		// SceneMapId 3 in theme 2 reads row 2, speed 250.
		int speed = mapIndexTable[0,2];
		if(SceneMapId>0)
		{
			speed = mapIndexTable[SceneMapId-1,2];
		}
		
		return speed;
	}

    /// <summary>
    /// Per-theme wrap counts indexed by themeId-1, created in Start with three slots.
    /// </summary>
    public int[] sceneLoopCount;
	
	/// <summary>
	/// Rewinds the cursor, forgets the last id and zeroes the loop counts; ownCard is not cleared.
	/// </summary>
	public void ResetMapRandom() {
	    SceneMapId = 0;
	    lastMapIndex = -1;
	    for(int i = 0;i<sceneLoopCount.Length;i++)
	    {
	        sceneLoopCount[i] = 0;
	    }
	}
	
	//通过当前地图索引 和概率控制 来增加掉落物品(钱 药瓶)	
	private void mapDropItem(int mapIndex)
	{
		// Uses the dropTable row whose first column equals mapIndex: column 1 is the chance out of
		// 10 of any drop, and column 2 the chance that the drop is a card. Range(0,10)+1 yields 1
		// to 10, so a value of 5 passes half the time and 3 passes 30%. The result is only
		// printed.
		string item = "不掉";
		for(int i = 0;i<dropTable.GetLength(0);i++)
		{
			int mapIndexChild = int.Parse(dropTable[i,0]);
			if(mapIndexChild == mapIndex)
			{
				int probItem = int.Parse(dropTable[i,1]);	//1 - 10 概率
				if(UnityEngine.Random.Range(0,10) + 1 <= probItem)
				{
					int probCard = int.Parse(dropTable[i,2]);
					if(UnityEngine.Random.Range(0,10) + 1 <= probCard)
					{
						//卡种
						ArrayList noCard = new ArrayList();
						for(int j = 0;j<cardTable.Length;j++)
						{
							string childCard = cardTable[j];
							bool flag = false;
							for(int y = 0;y<ownCard.Count;y++)
							{
								if(ownCard[y].Equals(childCard))
								{
									flag = true;
									break;
								}
							}
							if(!flag)
							{
								noCard.Add(childCard);
							}
						}
						// When every card is already owned, the drop becomes money instead.
						if(noCard.Count == 0)
						{
							item = "送钱";
						}
						else
						{
							int p = UnityEngine.Random.Range(0,noCard.Count);
							item = noCard[p].ToString();	
							ownCard.Add(item);
						}
					}
					else
					{
						int k = UnityEngine.Random.Range(0,itemTable.Length);
						item = itemTable[k];
					}
				}
				break;
			}
		}
		print("drop: " + item);
	}
	
	
	private void isChangeMap()
	{
	    
	}
}
