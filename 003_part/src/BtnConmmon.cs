using UnityEngine;
using System;

/// <summary>
/// 按钮Data
/// </summary>
[Serializable]
public class BtnConmmon 
{
    public UIButton btn;        //按钮

    public UILabel btnLabel;     //按钮标签

    public UISprite btnPayType;     //按钮消耗的Sprite

    public UILabel btnPayNum;       //按钮消耗数量
}
