/*
 * Runs the opening sequence. StartVideo prepares the characters and starts the XiongErStart
 * coroutine, which sends each runner onto its spline in turn. The coroutine then switches the
 * music, enters the Gameing state, shows the run UI and starts a camera blend. Update then moves
 * sceneCamera toward Camera.main and hides it once the two are within 2 units.
 */
using UnityEngine;
using System.Collections;

public class StartScene : MonoBehaviour 
{
	public GameObject sceneCamera;
	public SplineController spline;
	public SplineController spline2;
	public SplineController spline3;

	public GameObject xiongDa;
	public GameObject xiongEr;
	public GameObject guangTouQiang;

	bool tweenCamera = false;
	float tweenSpeed = 1f;

	Vector3 camPos;
	Quaternion camRot;

	void Start () 
	{
	
	}

	public void StartVideo()
	{
		// Role 8 keeps the current xiongDa reference, and any other role creates a new one that
		// runs along spline.
		if (BearGameManager.getInstance ().mInf.GetRoleId () != 8)
		{
			xiongDa = BearGameManager.getInstance ().mInf.CreateRole ();
			StartPlayerCtrl playerCtrl = xiongDa.AddComponent<StartPlayerCtrl> ();
			playerCtrl.SetSplineRun (spline);
		}


		BearGameManager.getInstance ().mInf.SetShoesShowAndHide (xiongDa, BearGameManager.getInstance ().mInf.IsShoesUnlock ());
		BearGameManager.getInstance ().mInf.SetShoesShowAndHide (xiongEr, false);
		BearGameManager.getInstance ().mInf.SetShoesShowAndHide (guangTouQiang, false);
		StartCoroutine ("XiongErStart");
		sceneCamera.SetActive (true);
	}

	IEnumerator XiongErStart()
	{
		// Counted from StartVideo, xiongEr starts at 0.8 s, guangTouQiang at 1.6 s, cleanup
		// happens at 4.6 s and gameplay begins at 8.1 s.
		yield return new WaitForSeconds (0.8f);
		if(BearGameManager.getInstance().mInf.GetRoleId() == 1)
			xiongEr.SetActive(false);
		else
			xiongEr.GetComponent<StartPlayerCtrl>().SetSplineRun(spline2);
		
		MusicManager.self.PlayKuaiPao ();
		yield return new WaitForSeconds (0.8f);
		guangTouQiang.GetComponent<StartPlayerCtrl>().SetSplineRun(spline3);
		yield return new WaitForSeconds (3f);
		xiongEr.SetActive (false);
		if (xiongDa != null)
			Destroy (xiongDa.gameObject);
		yield return new WaitForSeconds (3.5f);
		MusicManager.self.PlayBackgroundMusic ();
		tweenCamera = true;
		Master.gameState = GameState.Gameing;
		BearGameManager.getInstance().mInf.ShowGameRunUI ();
		BearGameManager.getInstance().mInf.InitGameRunUIData();
		yield return new WaitForSeconds (1.5f);
	}

	void Update () 
	{
		if (tweenCamera) 
		{
			// Speed grows by 5% per frame from 1 and stops growing after 76 frames, at about 40.8,
			// and Lerp clamps its factor at 1.
			if(tweenSpeed < 40)
				tweenSpeed *= 1.05f;

			camPos = sceneCamera.transform.position;
			sceneCamera.transform.position = Vector3.Lerp (camPos, Camera.main.transform.position, Time.deltaTime * tweenSpeed);

			camRot = sceneCamera.transform.rotation;
			sceneCamera.transform.rotation = Quaternion.Lerp (camRot, Camera.main.transform.rotation, Time.deltaTime * tweenSpeed);

			if (Vector3.Distance (sceneCamera.transform.position, Camera.main.transform.position) < 2f) 
			{
				sceneCamera.SetActive (false);
				tweenCamera = false;
			}
		}
	}
}
