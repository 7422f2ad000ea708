/*
 * Adds a component that stores a linked object and, on runtime effect speed changes only, passes
 * the new rate to that object.
 */
using UnityEngine;

public class NcDetachObject : NcEffectBehaviour
{
	public GameObject	m_LinkGameObject = null;

	public static void Create(GameObject parentObj, GameObject linkObject)
	{
		NcDetachObject bc = parentObj.AddComponent<NcDetachObject>();
		bc.m_LinkGameObject = linkObject;
	}

	public override void OnUpdateEffectSpeed(float fSpeedRate, bool bRuntime)
	{
		if (bRuntime)	AdjustSpeedRuntime(m_LinkGameObject, fSpeedRate);
	}
}
