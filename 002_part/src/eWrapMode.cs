/*
 * Two wrap modes, ONCE at zero and LOOP at one.
 */
using UnityEngine;

public enum eWrapMode
{
    ONCE,
    LOOP
}
