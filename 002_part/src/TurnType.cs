/*
 * Five turn types, none at zero through turned at four.
 */
using UnityEngine;

public enum TurnType
{
	none,
	left,
	right,
	both,
    turned
}
