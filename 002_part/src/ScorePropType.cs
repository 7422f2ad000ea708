/*
 * Score prop kinds with explicit values one to seven, so no member equals zero.
 */
using UnityEngine;

public enum ScorePropType
{
    Pineapple = 1,
    Banana = 2,
    Lollipop = 3,
    RedEnvelope = 4,
    PineappleNew = 5,
    StrawBerryNew = 6,
    OrangeNew = 7,
}
