/*
 * Three end point modes, AUTO, AUTOCLOSED and EXPLICIT, numbered from zero.
 */
using UnityEngine;

public enum eEndPointsMode
{
    AUTO,
    AUTOCLOSED,
    EXPLICIT
}
