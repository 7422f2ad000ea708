using UnityEngine;
using System;

//鞋子客户端需要显示的总UI
[Serializable]
public class ShoesUIShow 
{
    public UILabel tital;       //标题
    public UILabel coin;        //消耗金币
    public UILabel diamond;     //消耗钻石

    public ShoesPropertyShow curProperty;   //属性显示-当前
    public ShoesPropertyShow nextProperty;   //属性显示-下一个

    public UISprite spStar;     //星星Sprite
    public UISprite spBackground;   //底部背景

    public Transform transShoes;       //鞋子
    public Transform transStar;       //星星位置
    public Transform transStarBackground;       //星星背景

    public UITexture smallIcon; //小熊缩略图

    public UILabel heroName;    //英雄名字

    //英雄描述 == notice
    public UILabel desc;   

    public UILabel labPlus;     //提升效果

    /// <summary>
    /// Text and price shown on the normal upgrade button; dateUpgradeMax feeds the max button.
    /// </summary>
    public BtnCommonData dateUpgrade;   //升级

    public BtnCommonData dateUpgradeMax;   //升级Max

    /// <summary>
    /// Widget sets for the two buttons; each pairs with the matching BtnCommonData.
    /// </summary>
    public BtnConmmon btnUpgrade;   //升级Conmmon

    public BtnConmmon btnUpgradeMax;   //升级Conmmon    MAX

    public GameObject node;     //鞋子底座节点   

    public GameObject nodeBackPrefab;     //底座节点
    public Transform transNodes;     //底座节点父物体

}
