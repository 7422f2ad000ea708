/*
 * Deactivates its own GameObject whenever the component is disabled.
 */
using UnityEngine;

public class ControlFinger : MonoBehaviour {

    public void OnEnable()
    {
    }

    public void OnDisable()
    {
        gameObject.SetActive(false);
    }
}
