using UnityEngine;

/// <summary>
/// Values index ItemDropMgr.animNameList and must stay 0..14 in this order. none (-1) must not
/// reach AddAnim.
/// </summary>
public class AnimType{
	public const int none = -1;
	public const int xiong_da = 0;  //熊大
	public const int xiong_er = 1;  //熊二
	public const int guang_tou_qiang = 2; //光头强
	public const int qiang = 3; //森林枪

	public const int xi_gua = 4;   //西瓜
	public const int tao_zi = 5;   //桃子
	public const int xi_tie_shi = 6;  //吸铁石
	public const int an_quan_mao = 7; //安全帽

	public const int qian = 8;  //金币
	public const int quan_5 = 9; //5元
	public const int quan_15 = 10;  //15元
	public const int quan_30 = 11; //30元
	public const int activity = 12; //活动
	public const int food_apple = 13; //食物苹果
	public const int food_honey = 14; //食物蜂蜜
}
