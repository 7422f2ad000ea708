/*
 * Ten turn modes, Straight at zero through RightHalf at nine.
 */
using UnityEngine;

public enum TurnMode
{
    Straight,
    Right,
    Left,
    TRoad,
    Jump,
    Down,
    StoG,
    GtoS,
    LeftHalf,
    RightHalf

}
