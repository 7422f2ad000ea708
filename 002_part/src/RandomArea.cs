/*
 * A serializable range from minValue to maxValue, −2 to 2 by default.
 */
using UnityEngine;

[System.Serializable]
public class RandomArea {
	public float minValue = -2f;
	public float maxValue = 2f;
}
