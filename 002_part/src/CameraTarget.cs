using UnityEngine;

public class CameraTarget : MonoBehaviour
{

	public Transform player;
	public static float height = 11.0f;
	public float damp = 5.0f;
	float curY;
	float heightMulti = 1.0f;
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{	
        // Eases toward height * heightMulti; since curY starts at 0, the target rises from the
        // player's feet on the first frames.
        curY = Mathf.Lerp(curY, height * heightMulti, Time.deltaTime* damp);
		transform.localPosition = new Vector3(0,curY,15);
	}
}
