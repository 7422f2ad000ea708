/*
 * OnClose and OnConfirm have empty bodies, so calling either does nothing.
 */
using UnityEngine;

public class MonkeyKingUI : MonoBehaviour {
    void OnClose()
    {
    }

    void OnConfirm()
    {
    }
}
