/*
 * Serializable group of references for one property row: parent transform, icon and quality
 * markers.
 */
using UnityEngine;
using System;

//属性显示组
[Serializable]
public class ShoesPropertyShow  
{
    public Transform transProperty;     //属性父物体

    public UITexture icon;            //图标

    public Transform transQuality;      //品质

    public Transform transQualityMax;   //品质满级
}
