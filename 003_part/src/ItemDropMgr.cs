/*
 * Handles the loot from opening boxes in a level and keeps the player's collectible counts.
 * OpenBox always drops coins, then either a first card or up to two further drops: activity items,
 * food, consumables, and a final card-or-coins roll. Each drop is logged through AddAnim into two
 * static lists, which CallGame hands once to the IOpenBox callback. The odds are taken from the
 * row of each table whose threshold first covers ownBox, the per-level box counter. LevelInit must
 * run at each level start to clear the lists, reset ownBox and pick the activity id.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using System.Security.Cryptography;

public class ItemDropMgr
{
	private const string money_key = "coinReg";
	private const string melon_key = "melonReg";
	private const string peach_key = "peachReg";
	private const string ticket_key = "ticket_key";
	private const string activity_key = "activity_key";
	/// <summary>
	/// Cards form a 4 by 4 grid of type and index, so 16 cards in all; DropCard and GetCardCount
	/// both walk this grid.
	/// </summary>
	private const int card_type_max = 4;
	private const int card_index_max = 4;
	private const string card_key = "card_key";
	private const string helmet_key = "helmetNum";
	private const string magnet_key = "magnetNum";
	private const string food_honey_key = "foodHoneyReg";
	private const string food_apple_key = "foodAppleReg";
	private const string food_apple_total_key = "foodAppleTotalReg";
	
	/// <summary>
	/// Box counter for the current level: LevelInit resets it to 1, AddBox and SetVipOwnBox raise
	/// it, and every drop table row is chosen by it.
	/// </summary>
	private static int ownBox = 1;
	
	/// <summary>
	/// Held from OpenBox until CallGame clears it, so a card deferred to the server can still reach
	/// the same callback through ServerCallback.
	/// </summary>
	private static IOpenBox openBoxCallback;
	
	private static List<string> animTipList = new List<string>();
	
	private static List<int[]> animIconList = new List<int[]>();
	
	private static int activityId = 0, activityCountMax = 99;
	
	private static int boxDropTable = 50;
	
	/// <summary>
	/// Rows are { ownBox ceiling, percent chance of a goods drop, percent chance that goods are a
	/// card rather than coins }.
	/// </summary>
	private static int[][] goodsDropTable = {
		new int[]{ 4, 10, 50 }, new int[]{ 8, 30, 60 }, new int[]{ 12, 60, 70 }, new int[]{ 16, 80, 70 }, new int[]{ 20, 90, 70 }, new int[]{ 9999, 100, 70 }
	};

	private static int[][] activityGoodsDropTable = {
		new int[]{ 4, 20, 10 }, new int[]{ 8, 60, 20 }, new int[]{ 12, 80, 30 }, new int[]{ 16, 90, 40 }, new int[]{ 20, 90, 50 }, new int[]{ 9999, 100, 70 }
	};
	
	/// <summary>
	/// Rows are { ceiling on the current activity count, percent chance }, read by
	/// checkActivityDrop.
	/// </summary>
	public static int[][] newActivityGoodsDropTable = {
		new int[]{ 5, 80 }, new int[]{ 10, 60 }, new int[]{ 20, 50 }, new int[]{ 30, 40 }, new int[]{ 50, 20 }, new int[]{ 60, 10 }, new int[]{ 70, 5 }, new int[]{ 80, 1 }
	};
	
	/// <summary>
	/// Rows are { ownBox ceiling, percent chance of any item, then weights for melon, peach, magnet
	/// and helmet that add up to 100 }.
	/// </summary>
	private static int[][] itemDropTable = {
		new int[]{ 4, 0, 25, 25, 25, 25 }, new int[]{ 8, 70, 35, 35, 20, 10 }, new int[]{ 12, 80, 40, 40, 10, 10 }, new int[]{ 16, 90, 30, 20, 20, 30 }, new int[]{ 20, 100, 10, 10, 40, 40 }, new int[]{ 9999, 100, 10, 10, 40, 40 }
	};
	
	private static int[] couponTable = { 5, 15, 30 };
	
	/// <summary>
	/// Percent chance of a card, indexed by how many cards are already owned, so the odds fall as
	/// the set fills.
	/// </summary>
	private static int[] cardDropTable = { 100, 90, 80, 80, 80, 70, 70, 70, 60, 60, 60, 50, 50, 50, 30, 30 };
	
	/// <summary>
	/// Rows are { ownBox ceiling, minimum coins, coin bound passed as the exclusive maximum }.
	/// </summary>
	private static int[][] moneyDropTable = {
		new int[]{ 4, 50, 100 }, new int[]{ 8, 100, 300 }, new int[]{ 12, 300, 500 }, new int[]{ 15, 500, 1000 }, new int[]{ 9999, 1000, 2000 }
	};
	
	/// <summary>
	/// Indexed by the AnimType constants, so the order here must match them.
	/// </summary>
	private static string[] animNameList = { "熊大卡", "电锯卡", "陀螺卡", "枪卡", "西瓜", "桃子", "磁铁", "安全帽", "金币", "5元购物券", "15元购物券", "30元购物券", "活动道具", "苹果", "蜂蜜" };
	
	private static int[][] foodTotalDropTable = {
		new int[]{ 5, 10 }, new int[]{ 10, 30 }, new int[]{ 15, 40 }, new int[]{ 20, 50 }, new int[]{ 9999, 60 }
	};

	/// <summary>
	/// Rows are { ceiling on the lifetime apple total, apple percent, honey percent }; any
	/// remainder means no food.
	/// </summary>
	private static int[][] foodDropTable = {
		new int[]{ 5, 100, 0 }, new int[]{ 10, 90, 10 }, new int[]{ 30, 80, 20 }, new int[]{ 100, 70, 30 }, new int[]{ 200, 60, 30 }, new int[]{ 400, 50, 30 }, new int[]{ 9999, 40, 30 }
	};
	
	public static void SetMoney(int value)
	{
		PlayerPrefs.SetString(money_key, MD5Code.Encode(value.ToString()));
	}
	
	public static int GetMoney()
	{
		return PlayerData.Coin;
	}
	
	public static void SetMelon(int value)
	{
		PlayerPrefs.SetString(melon_key, MD5Code.Encode(value.ToString()));
	}
	
	public static int GetMelon()
	{
		return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(melon_key, MD5Code.Encode("0"))));
	}
	
	public static void SetPeach(int value)
	{
		PlayerPrefs.SetString(peach_key, MD5Code.Encode(value.ToString()));
	}
	
	public static int GetPeach()
	{
		return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(peach_key, MD5Code.Encode("0"))));
	}

	public static void SetTicket(int type, int value)
	{
		PlayerPrefs.SetString(ticket_key +"_"+ type, MD5Code.Encode(value.ToString()));
	}
	
	public static int GetTicket(int type)
	{
		return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(ticket_key +"_"+ type, MD5Code.Encode("0"))));
	}

	public static void SetActivity(int type, int value)
	{
		PlayerPrefs.SetString(activity_key+"_"+type, MD5Code.Encode(value.ToString()));
	}
	
	public static int GetActivity(int type)
	{
		return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(activity_key+"_"+type, MD5Code.Encode("0"))));
	}
	
	public static void SetCard(int type, int index, int value)
	{
		PlayerPrefs.SetString(card_key +"_"+ type + "_" + index, MD5Code.Encode(value.ToString()));
	}
	
	public static int GetCard(int type, int index)
	{
		return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(card_key +"_"+ type + "_" + index, MD5Code.Encode("0"))));
	}
	
	public static void SetHelmet(int value)
	{
		PlayerPrefs.SetInt(helmet_key, value);
	}
	
	/// <summary>
	/// The helmet and magnet totals are PropManager's counts, which the drops add to.
	/// </summary>
	public static int GetHelmet()
	{
		return PropManager.HelmetNum;
	}
	
	public static void SetMagnet(int value)
	{
		PlayerPrefs.SetInt(magnet_key, value);
	}
	
	public static int GetMagnet()
	{
		return PropManager.MagnetNum;
	}

	public static void SetFoodHoney(int value)
	{
		PlayerPrefs.SetString(food_honey_key, MD5Code.Encode(value.ToString()));
	}
	
	public static int GetFoodHoney()
	{
		// Honey starts at 5 when nothing has been stored yet, unlike the other counters, which
		// start at 0.
		return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(food_honey_key, MD5Code.Encode("5"))));
	}

	public static void SetFoodApple(int value)
	{
		PlayerPrefs.SetString(food_apple_key, MD5Code.Encode(value.ToString()));
	}
	
	public static int GetFoodApple()
	{
		return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(food_apple_key, MD5Code.Encode("0"))));
	}

	public static void SetFoodAppleTotal(int value)
	{
		PlayerPrefs.SetString(food_apple_total_key, MD5Code.Encode(value.ToString()));
	}
	
	public static int GetFoodAppleTotal()
	{
		return int.Parse(MD5Code.Decode(PlayerPrefs.GetString(food_apple_total_key, MD5Code.Encode("0"))));
	}

	public static int[] actList ={};
	public static int curActId = 0;
	public static void InitActivity(int idVal)
	{
		curActId = activityId = idVal;
	}
	/// <summary>
	/// Takes comma-separated activity ids; an empty string or "0" keeps the previous list.
	/// </summary>
	public static void setActivityData(string dropIdStr){
		if(dropIdStr.Length == 0 || dropIdStr == "0" ) return;
		string[] items = dropIdStr.Split(","[0]);
		actList = new int[items.Length];
		for(var i = 0 ;i<items.Length;i++){
			actList[i] = int.Parse(items[i]);
		}
	}

	public static void LevelInit()
	{
		animIconList.Clear();
		animTipList.Clear();
		ownBox = 1;
		// Picks one activity id at random for the level when ids have been set; otherwise the
		// previous activityId stays.
		if(actList.Length>0)InitActivity(actList[UnityEngine.Random.Range(0,actList.Length)]);
	}
	
	public static bool IsDropBox()
	{
		// A fixed 50 percent chance, since Random.Range(0, 100) returns 0 to 99.
		return UnityEngine.Random.Range(0, 100) < boxDropTable;
	}
	
	public static void AddBox()
	{
		ownBox++;
	}
	
	public static int GetBoxCount()
	{
		return ownBox;
	}
	
	/// <summary>
	/// Finishes the box that OpenBox handed to the server when 15 cards were owned, giving the last
	/// card only if the server agrees.
	/// </summary>
	public static void ServerCallback(bool value)
	{
		if( value )
		{
			DropCard();
		}
		CallGame();
	}

	/// <summary>
	/// Rows are scanned in order, and any row whose count ceiling and chance both hold causes a
	/// drop. Because t can equal arr[1], a count of 7 passes on the {10, 60} row for t from 0 to
	/// 60, which is 61 of 100 values; once the count is above 80, nothing drops.
	/// </summary>
	private static bool checkActivityDrop(){
		int num1 = GetActivity(curActId);
		int t = UnityEngine.Random.Range(0, 100);
		foreach(int[] arr in newActivityGoodsDropTable){
			if(num1 <= arr[0] && t <= arr[1]){
				DropActivity();
				return true;
			}
		}
		return false;
	}
	public static void SetVipOwnBox(float add){
		// Adds a floored fraction of the current count, for example ownBox 5 with add 0.5 gives 5
		// + 2 = 7.
		ownBox+=Mathf.FloorToInt(ownBox*add);
	}
	
	public static void OpenBox(IOpenBox value)
	{
		bool isShowOpenBox = true;
		openBoxCallback = value;
		// Coins drop from every box before any other roll.
		DropMoney();
		int num = GetCardCount();
		// A player with no cards is always given one and skips the other rolls.
		if(num == 0){
			DropCard();
		}else{
			// At most two drops are allowed after the coins; activity, food and item are tried in
			// that order, and each success uses up one.
			int count = 2;
			if(activityId>0){
				if(checkActivityDrop())count--;
			}
			if(count>0 && DropFood()){
				count--;
			}
			if(count>0 && DropItem())
			{
				count--;
			}

			if(count>0){
				foreach(int[] arr1 in goodsDropTable){
					// Only the first row covering ownBox is used, and the break ends the scan
					// whether or not anything dropped.
					if(ownBox <= arr1[0]){
						if(UnityEngine.Random.Range(0, 100) < arr1[1]){//符合掉道具概率
							if(UnityEngine.Random.Range(0, 100) < arr1[2]){//符合掉卡
								if(num < 16){//还有没集齐的卡
									// The sixteenth card is decided by the server, so CallGame is
									// skipped here and left to ServerCallback.
									if(num == 15){
										isShowOpenBox = false;
										openBoxCallback.SendCardToServer();
									}else{
										if(UnityEngine.Random.Range(0, 100) < cardDropTable[num]){
											DropCard();
										}
									}	
								}
		
							}else{
								DropMoney();
							}
						}
						break;
					}
				}
			}
		}

		if(isShowOpenBox)CallGame();
	}


	private static void DropMoney()
	{
		int moneyNum = 0;
		foreach(int[] arr2 in moneyDropTable)
		{
			// Since the max is exclusive, ownBox 6 falls in the second row and gives 100 to 299
			// coins.
			if(ownBox <= arr2[0])
			{
				moneyNum = UnityEngine.Random.Range(arr2[1], arr2[2]);
				break;
			}
		}
		
		if(moneyNum > 0)
		{
			Debug.Log("Playerdatacoin1"+PlayerData.Coin);
			SetMoney(GetMoney() + moneyNum);
			Debug.Log("Playerdatacoin2"+PlayerData.Coin);
			AddAnim(AnimType.qian, moneyNum, GetMoney());
		}
	}

	private static bool DropItem()
	{
		int key = 0;
		foreach(int[] arr3 in itemDropTable)
		{
			if(ownBox <= arr3[0])
			{
				if(UnityEngine.Random.Range(0, 100) < arr3[1])
				{
					int num = 0, random = UnityEngine.Random.Range(0, 100);
					// Weights add up as they go, and key = j - 1 maps them to 1 melon, 2 peach, 3
					// magnet, 4 helmet. With the {8, 70, 35, 35, 20, 10} row and random 75, the
					// sums 35, 70, 90 stop at j = 4, which gives a magnet.
					for(int j = 2; j < 6; j++)
					{
						num += arr3[j];
						if(random < num)
						{
							key = j-1;
							break;
						}
					}
				}
				break;
			}
		}
		
		// A key of 0 means the chance roll failed; in the first row the chance is 0, so boxes 1 to
		// 4 never drop items.
		if(key == 0)
		{
			return false;
		}
		
		switch(key){
		case 1:
			SetMelon(GetMelon()+1);
			AddAnim(AnimType.xi_gua, 1, GetMelon());
			break;
		case 2:
			SetPeach(GetPeach()+1);
			AddAnim(AnimType.tao_zi, 1, GetPeach());
			break;
		case 3:
			PropManager.self.AddPropNum(PropType.prop_magnet,1);
			AddAnim(AnimType.xi_tie_shi, 1, GetMagnet());
			break;
		case 4:
			PropManager.self.AddPropNum(PropType.prop_life,1);
			AddAnim(AnimType.an_quan_mao, 1, GetHelmet());
			break;
		default:
			break;
		}
		return true;
	}


	private static void DropActivity(){
		int temNum = GetActivity(activityId);
		if(temNum < activityCountMax){
			SetActivity(activityId, temNum+1);
			AddAnim(AnimType.activity, 1, GetActivity(activityId));
		}
	}
	
	/// <summary>
	/// Picks one of the three denominations at random, adds one ticket of it, and logs the total of
	/// all tickets.
	/// </summary>
	private static void DropCoupon()
	{
		int couponKey = couponTable[UnityEngine.Random.Range(0, couponTable.Length)];
		if(couponKey > 0)
		{
			
			SetTicket(couponKey, GetTicket(couponKey) + 1);
			
			if(couponKey == 5){
				AddAnim(AnimType.quan_5, 1, GetCouponCount());
			}else if(couponKey == 15){
				AddAnim(AnimType.quan_15, 1, GetCouponCount());
			}else if(couponKey == 30){
				AddAnim(AnimType.quan_30, 1, GetCouponCount());
			}
		}
	}
	
	private static void DropCard()
	{
		List<int> keyList = new List<int>();
		for(int i=0; i<card_type_max; i++)
		{
			for(int j=0; j<card_index_max; j++)
			{
				if( GetCard(i, j) == 0 )
				{
					// Packs type into the high bits and index into the low bits; the index is
					// below 4, so &15 recovers it.
					keyList.Add( i << 8 | j );
				}
			}
		}
		
		// Chooses evenly among the cards not yet owned; callers reach this only while at least one
		// is missing.
		int key = keyList[UnityEngine.Random.Range(0, keyList.Count)];
		int type = key>>8;
		int index = key&15;
		SetCard(type, index, 1);
		switch(type)
		{
		case 0:
			AddAnim(AnimType.xiong_da, 1, GetCardCount());
			break;
		case 1:
			AddAnim(AnimType.xiong_er, 1, GetCardCount());
			break;
		case 2:
			AddAnim(AnimType.guang_tou_qiang, 1, GetCardCount());
			break;
		case 3:
			AddAnim(AnimType.qiang, 1, GetCardCount());
			break;
		}
	}
	
	private static bool DropFood()
	{
		// Two stages: the ownBox row sets the chance of any food, then the lifetime apple total
		// sets apple against honey.
		foreach(int[] arr1 in foodTotalDropTable){
			if(ownBox <= arr1[0]){
				if(UnityEngine.Random.Range(0, 100) < arr1[1]){//符合掉食物概率
					int total = GetFoodAppleTotal();
					foreach(int[] arr2 in foodDropTable){
						// Only the first row covering the total is used. With a total of 20, r
						// below 80 gives an apple and 80 to 99 gives honey.
						if(total <= arr2[0]){
							int r = UnityEngine.Random.Range(0, 100);
							if(r < arr2[1]){
								SetFoodApple(GetFoodApple()+1);
								// Only apples raise the lifetime total, so honey drops do not
								// change later odds.
								SetFoodAppleTotal(GetFoodAppleTotal()+1);
								AddAnim(AnimType.food_apple, 1, GetFoodApple());
								return true;
							}else if(r < arr2[1]+arr2[2]){
								SetFoodHoney(GetFoodHoney()+1);
								AddAnim(AnimType.food_honey, 1, GetFoodHoney());
								return true;
							}else{
								break;
							}
						}
					}					
				}
				break;
			}
		}
		return false;
	}
	
	private static void CallGame()
	{
		if( openBoxCallback != null )
		{
			// The lists are cleared only in LevelInit, so ShowAnim gets every drop since the level
			// started; clearing the callback afterwards stops a second call from showing them
			// again.
			openBoxCallback.ShowAnim( animIconList.ToArray(), animTipList.ToArray() );
			openBoxCallback = null;
		}
	}
	
	private static void AddAnim(int index, int num, int totalNum)
	{
		// Each icon entry is { AnimType index, amount gained, new total }.
		animIconList.Add( new int[]{ index, num, totalNum } );
		animTipList.Add( "恭喜您获得" + animNameList[index] + " x" + num + "，当前总量为 x" + totalNum );
	}
	
	private static int GetCardCount()
	{
		int num = 0;
		for(int i=0; i<card_type_max; i++)
		{
			for(int j=0; j<card_index_max; j++)
			{
				if(GetCard(i, j) > 0)
				{
					num++;
				}
			}
		}
		return num;
	}
	
	private static int GetCouponCount()
	{
		int num = 0;
		foreach(int arr in couponTable){
			num+=GetTicket(arr);
		}
		return num;
	}
	
	private static string GetStr(int[] arr)
	{
		string str = "";
		for(int i=0; i<arr.Length; i++)
		{
			if(i == 0)
			{
				str += arr[i];
			}else{
				str += "," + arr[i];
			}
		}
		return str;
	}
	
}
