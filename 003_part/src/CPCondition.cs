/*
 * Pairs a condition type with a count, defaulting to NONE and zero.
 */
using UnityEngine;

public class CPCondition
{

	public CPConditionType confitionType = CPConditionType.NONE;
	public int confitionCount = 0;

}
