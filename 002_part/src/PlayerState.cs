/*
 * Six lowercase player states, initing at zero through jump at five.
 */
using UnityEngine;

public enum PlayerState
{
    initing,
    normal,
    idle,
    dead,
    pause,
    jump
}
