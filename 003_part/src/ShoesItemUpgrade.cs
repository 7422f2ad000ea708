using UnityEngine;
using System;

/// <summary>
/// One row per shoe level; addType takes the values of ShoesAddType below.
/// </summary>
[Serializable]
public class ShoesItemUpgrade 
{
    public int id;

    public int curLevel;   //当前等级

    public int priceType;   //货币类型 1-金币 2-钻石

    public int price;       //货币数量

    public int addType; //效果 1- 吸铁石 2-开场飞行 3-结算(金币加成) 4-结算(分数加成)

    public float addNum;     //加成属性数值

    /// <summary>
    /// Range 0 to 3: 0 hides the quality marks, otherwise that many are shown.
    /// </summary>
    public int quality;           //品质标识 0不显示 1级显示1个 以此类推共三个

    public string notice; //鞋子描述
}

/// <summary>
/// 鞋子属性的加成类型
/// </summary>
public enum ShoesAddType
{
    无 = 0,
    吸铁石 = 1,
    开场飞行 = 2,
    结算金币加成 = 3,
    结算分数加成 = 4,
}
