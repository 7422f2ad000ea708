/*
 * Parses the string handed to handleResult as an integer result code and raises it to every
 * listener added through AddChargeListener.
 */
using DorleRo;
using UnityEngine;

public class DorleRoListenerCharge : MonoBehaviour
{
    public delegate void OnChargeEvent(int resultCode);
    private event OnChargeEvent mOnCharge;
    public void AddChargeListener(OnChargeEvent chargeListener)
    {
        mOnCharge += chargeListener;
    }

    void handleResult(string result)
    {
        int code = -1;
        int.TryParse(result, out code);
        if(mOnCharge != null)
        {
            mOnCharge(code);
        }
    }
}
