/*
 * Two sides, left and right, numbered zero and one.
 */
using UnityEngine;

public enum State
{
    left,
    right
}
