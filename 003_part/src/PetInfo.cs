/*
 * Serializable display data for one pet: name, two skill texts, cost and currency type.
 */
using System;
using UnityEngine;

[System.Serializable]
public class PetInfo
{
    public string petName;     //宠物名称
    public string petSkill1;   //宠物技能1 
    public string petSkill2;   //宠物技能2
	public int costCount;      //购买金额
	public PetCostType costType = PetCostType.COIN;
}
