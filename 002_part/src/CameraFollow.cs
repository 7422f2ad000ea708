/*
 * Chase camera that Init places behind and above the target and that, each LateUpdate, eases its
 * height, distance and sideways shift toward the values set through the public setters, then looks
 * at the target. Other scripts reach it through the static self, which Init assigns.
 * SetCameraAttri scales the wanted distance and height. The SetShiftAngle value is applied as a
 * sideways offset in units along target.right.
 */
using UnityEngine;




public class CameraFollow : MonoBehaviour 
{
	public Transform target;
	
	public float distance = 10.0f;
	public float height = 5.0f;
	public float shiftAngle = 0.0f;
	public float heightDamping = 2.0f;
	public float rotationDamping = 3.0f;
	public float shiftDamping = 3.0f;
	public float distanceDamping = 10f;

	float currentHeight = 0.0f;
	float currentDistance = 0.0f;
	float disMulti;
	float heightMulti;
	float currentRotationAngle = 0.0f;

	Vector3 lookPosition = Vector3.zero;

	float uptime = 0.0f;

	public static CameraFollow self = null;
	
	void Start()
	{
		Init();
	}
	
	public void Init()
	{
		self = this;
		
		currentDistance = distance;
		currentHeight = height;

		currentRotationAngle = 0.0f;
		shiftAngle = 0.0f;
		disMulti = 1.0f;
		heightMulti = 1.0f;

		Vector3 pos = target.position;
		pos -= Vector3.forward * currentDistance;
		pos = new Vector3(pos.x, target.position.y + currentHeight, pos.z);
		transform.position = pos;

        // On devices with 512 MB or less of system memory, shortens the far clip plane and pulls
        // the fog in, so less is drawn.
        if (SystemInfo.systemMemorySize <= 512)
        {
            GetComponent<Camera>().farClipPlane = 1000.0f;
            RenderSettings.fogStartDistance = 500.0f;
            RenderSettings.fogEndDistance = 800.0f;
        }
    }
	
	void LateUpdate() {
		if (Master.gameState == GameState.Init || Master.gameState == GameState.Result)
			return;
		if(!target)
			return;

		// Double mode forces both multipliers back to 1, overriding anything SetCameraAttri set.
		if (Master.gameMode == GameMode.Normal_Double) {
			disMulti = 1.0f;
			heightMulti = 1.0f;
		}
		else if (Master.gameMode == GameMode.Normal_Sharp) {
        }

		float wantedRotationAngle = target.eulerAngles.y + shiftAngle;
		float wantedHeight = target.position.y + height * heightMulti;

		// Damp the height
		currentHeight = transform.position.y;

		// Damp the rotation around the y-axis
		currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, shiftAngle, rotationDamping * Time.deltaTime);
		// The lerp starts from the camera's actual y, so height closes heightDamping*deltaTime of
		// the gap each frame.
		currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);	
		
		// Convert the angle into a rotation
		Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

		// Set the position of the camera on the x-z plane to:
		// distance meters behind the target
		currentDistance = Mathf.Lerp(currentDistance, distance * disMulti, distanceDamping * Time.deltaTime);

		Vector3 pos = target.position;
		pos -= target.forward * currentDistance;
		pos = new Vector3(pos.x, currentHeight, pos.z);
		transform.position = pos;
		// The shift is applied along the target's right; an angle of 5 moves the camera 5 units
		// right.
		transform.position += target.right * currentRotationAngle;
		transform.LookAt(target);
	}

	public void SetDistance(float _distance)
	{
		distance = _distance;
	}

	public void SetHeight(float _height)
	{
		height = _height;
	}

	public void SetShiftAngle(float _shiftAngle)
	{
		shiftAngle = _shiftAngle;
	}

	public void SetCameraAttri(float _distanceMulti, float _heightMulti)
	{
		disMulti = _distanceMulti;
		heightMulti = _heightMulti;
	}
}
