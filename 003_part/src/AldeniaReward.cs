/*
 * Parses a JSON reward response into an in-game reward of gold and item pairs and a physical
 * reward of rank and message. The constructor stores the text and type and parses at once. For
 * type 1 the payload sits under a status wrapper; otherwise the root object is read directly.
 */
using UnityEngine;
using LitJson;

/*	游戏接口网站返回数据格式1
	*换成东西
	{
	"status	":	0				(0,1)
	"data	":{						(如果status==1,还返回data)
			"game":{                游戏道具(如果有游戏道具则返回game)
			“gold”:"123131",		金币
			“goods”：123_123,123_123,123		id_num   id是道具的id  num是数量
		},
	“card”：{                       //落地道具(如果有落地道具则返回card)
			"rank":123123,			启航表级
			"msg":""                提示语
	}
}
  换成东西结束
  */

public class AldeniaReward{
	public bool isSuccess = true ;
	public GameReward gameReward = null;
	public RealReward realReward = null;
	string data = "";
	int rewardType = 0;

	public AldeniaReward(string _data,int type){
		data = _data;
		rewardType = type;
		parseData ();
	}

	void parseData(){
		JsonData jd = JsonMapper.ToObject(data);
		// Type 1 responses carry a status, and status 0 marks failure, leaving both rewards null.
		if(rewardType == 1){
			if(int.Parse(jd["status"].ToString()) == 0)
				isSuccess = false;
			
			if(!isSuccess)
				return;
			jd = jd ["data"];
		}
		// Each section sits in its own try, so a missing or malformed section is only logged and
		// only that reward stays null.
		try{	
		if(jd["game"] != null)	
		if(jd["game"].IsObject){
			JsonData jdGame = jd["game"];
			int game_gold = int.Parse(jdGame["gold"] + "");
			string game_goods = jdGame["goods"] + "";
			gameReward = new GameReward(game_gold,game_goods);
			}
		}catch{
			Debug.Log("dont have 'game' Key.");
		}

		try{
		if(jd["card"] != null)		
		if(jd["card"].IsObject){
			JsonData jdCard = jd["card"];
			realReward = new RealReward(int.Parse(jdCard["rank"] + ""),jdCard["msg"]+ "");	
			}
		}catch{
			Debug.Log("dont have 'card' Key.");
		}
	}
}
/*游戏物品（金币、装备）*/
public class GameReward{
	public GameItem[] items;
	public int gold = 0;

	public GameReward(int _gold,string _items){
		gold = _gold;
		// The string "0" means no items, so items stays null.
		if (_items == "0")
			return;
		string [] items_str = _items.Split (',');
		items = new GameItem[items_str.Length];
		for(int i = 0; i < items_str.Length; i ++){
			// Example: "12_3,45_1" gives items (12,3) and (45,1).
			string[] item_str = items_str[i].ToString().Split('_');
			GameItem item = new GameItem(int.Parse(item_str[0]), int.Parse(item_str[1]));
			items[i] = item;
		}
	}
}


/*落地礼包信息*/
public class RealReward{
	public int rank = 0;
	public string msg = "";

	public RealReward(int _rank, string _msg){
		rank = _rank;
		msg = _msg;
	}

}
