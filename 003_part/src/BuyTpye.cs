/*
 * Integer codes for kinds of purchase; None (0) is the enum's default value.
 */
using BearCommon;
using UnityEngine;
using GameData;

public enum BuyTpye
{
	None = 0,
	AddDiamond = 1,
	AddSuperGift = 2,
	AddSellPayment = 3,
	AddPetEggFood=4,
}
