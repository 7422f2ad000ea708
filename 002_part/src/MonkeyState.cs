/*
 * Five monkey states, Hide at zero through Swap at four.
 */
using UnityEngine;
using JewelSystem;
using BearCommon;

public enum MonkeyState
{
    Hide,
    Show,
    Idle,
    Catch,
    Swap
}
