/*
 * Holds a status and one integer value, both defaulting to -1.
 */
using UnityEngine;

public class AldeniaPuzzlePiece{
	public int status = -1;
	public int data = -1;
}
