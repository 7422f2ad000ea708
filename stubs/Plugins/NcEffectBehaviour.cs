// Stand-in for FXMaker's NcEffectBehaviour (outside code, not available here): the base of the
// effect components. AdjustSpeedRuntime passes a new speed rate to every effect component on
// the target and its children, which each apply it in their OnUpdateEffectSpeed.
using UnityEngine;

public abstract class NcEffectBehaviour : MonoBehaviour
{
	public abstract void OnUpdateEffectSpeed(float fSpeedRate, bool bRuntime);

	public static void AdjustSpeedRuntime(GameObject target, float fSpeedRate)
	{
		foreach (NcEffectBehaviour effect in target.GetComponentsInChildren<NcEffectBehaviour>(true))
			effect.OnUpdateEffectSpeed(fSpeedRate, true);
	}
}
