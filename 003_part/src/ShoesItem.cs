/*
 * Serializable record of one shoe's data: the role it binds to, effect resource names, upgrade and
 * quality caps, and display texts.
 */
using UnityEngine;
using System;

[Serializable]
public class ShoesItem 
{
    public int id;      //id->等级

    public int bindRoleId;      //绑定角色etypeId
    public string name;     //鞋子名称

    public string effectPath;
    public string effectName;

    public int upgradeLevelMax;  //升级最大级别

    public int qualityMax;   //最优品质

    public string unlockDesc;       //解锁描述

    public string desc;     //鞋子描述

    public string notice;       //鞋子获取方式
}
