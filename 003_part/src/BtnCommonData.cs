using UnityEngine;
using System;

//按钮通用 数据
[Serializable]
public class BtnCommonData   
{
    public string labInfo;      //提示显示

    public string priceType;        //货币类型

    public string priceNum;        //操持数量
}
