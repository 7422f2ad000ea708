/*
 * Each time a Player-tagged collider enters, the player is aligned to this trigger's pose and
 * given splineCtrl as its spline, with no one-shot guard.
 */
using UnityEngine;

public class StartSpline : MonoBehaviour
{
    public SplineController splineCtrl;

	
    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player")
        {
            Debug.LogWarning("start spline~~~~~~~~~~~~~"+splineCtrl);
            PlayerControl.self.transform.rotation = transform.rotation;
            PlayerControl.self.SetSplineController(true, splineCtrl);
            PlayerControl.self.AdjustPlayerPos(transform.position);
		}
    }
}
