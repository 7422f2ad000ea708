/*
 * Holds how many of each of five props the player carries into a run, all set in one call to
 * InitRank360PropInfo. initData gives five default values of 10, and Awake publishes the instance
 * in self.
 */
using UnityEngine;

public class Rank360PropInfo : MonoBehaviour {

	public static Rank360PropInfo self;
	/// <summary>
	/// 5个道具的初始数据
	/// </summary>
	public int[] initData = new int[]{10,10,10,10,10};
	/// <summary>
	/// 玩家每次游戏携带的数量
	/// </summary>
	[HideInInspector]public int haveHelmetTime = 0;
	[HideInInspector]public int haveMagnetTime = 0;
	[HideInInspector]public int haveStartFlyerTime = 0;
	[HideInInspector]public int havePlaytimeDoubleCoinTime = 0;
	[HideInInspector]public int haveReviveTime = 0;
	//初始化
	void Awake () {
		self = this;
	}
	//初始化副本道具信息
	public void InitRank360PropInfo(int ht,int mt,int ft,int dt,int rt){
		// Argument order is helmet, magnet, start flyer, double coin, revive.
		haveHelmetTime = ht;
		haveMagnetTime = mt;
		haveStartFlyerTime = ft;
		havePlaytimeDoubleCoinTime = dt;
		haveReviveTime = rt;
	}
}
