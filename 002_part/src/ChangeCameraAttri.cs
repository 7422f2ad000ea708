/*
 * Trigger zone that hands its distance and height multipliers and its shift value to CameraFollow
 * when the Player collider enters.
 */
using UnityEngine;

public class ChangeCameraAttri : MonoBehaviour {

	public float disMulti = 0.0f;
	public float heightMulti = 0.0f;
	public float shiftAngle = 360.0f;

	void OnTriggerEnter(Collider other)
	{
		if(other.tag == "Player")
		{
			CameraFollow.self.SetCameraAttri(disMulti, heightMulti);
			CameraFollow.self.SetShiftAngle(shiftAngle);
		}
	}
}
