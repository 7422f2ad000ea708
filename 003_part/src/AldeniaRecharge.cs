/*
 * Holds a status and an integer array, defaulting to -1 and null.
 */
using UnityEngine;

public class AldeniaRecharge  {
	public int status = -1;
	public int[] data = null;
}
