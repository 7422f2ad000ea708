/*
 * A serializable record that links three scene objects to a ChargeItemEnum value, editable in the
 * inspector.
 */
using UnityEngine;
using System;

[Serializable]
public class ScoreCountGiftItem
{
    public GameObject totalUI;
    public GameObject background;
    public GameObject tital;
    public ChargeItemEnum pay;
}
