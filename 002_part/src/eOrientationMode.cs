/*
 * Two orientation modes, NODE and TANGENT, numbered zero and one.
 */
using UnityEngine;

public enum eOrientationMode
{
    NODE,
    TANGENT
}
