/*
 * The object is moved along a SplineController once SetSplineRun supplies one, advancing playTime
 * each unpaused frame and playing a run clip chosen by isXiongEr. A trigger named shoot plays
 * Start and fires the gun sound at 0.8 s. At the clip's end it unpauses and plays the camera
 * animation, and for role id 8 it disables this object 0.3 s later.
 */
using UnityEngine;
using System.Collections;

public class StartPlayerCtrl : MonoBehaviour {
	
	private float playTime;
	
	private SplineController splineCtrl;
	
	private bool isPause = false;
	
	public bool isGuangTou = false;
	
	public bool isXiongEr = false;
	
	void Start () {
	
	}
	
	public void SetSplineRun(SplineController _splineCtrl)
	{
		splineCtrl = _splineCtrl;
	}
	
	// Update is called once per frame
	void Update () {
		if(splineCtrl != null && !isPause)
		{
			playTime += Time.deltaTime;
		
			SplineRun();
		}
	}
	
	void SplineRun()
	{
		transform.position = splineCtrl.getPointAtTime(playTime);
		
		// isGuangTou snaps to the spline rotation. Otherwise Lerp uses deltaTime × 80, which
		// reaches 1 at 80 fps or slower (about 1.33 at 60 fps), so the rotation also snaps there.
		if(isGuangTou)
			transform.rotation = splineCtrl.getQuaternionAtTime(playTime) * Quaternion.Euler(0, 0, 0);
		else
			transform.rotation = Quaternion.Lerp(transform.rotation, splineCtrl.getQuaternionAtTime(playTime), Time.deltaTime * 80);
		
		if(!isXiongEr)
			animation.Play("Run");
		else
			animation.Play("Bear2Run");
	}
	
	void OnTriggerEnter(Collider other)
	{	
		if(other.gameObject.name == "shoot")
		{
			// Only isGuangTou stops spline travel during the shot.
			if(isGuangTou)
				isPause = true;
			
			StartCoroutine("PlayShoot");
		}
	}
	
	IEnumerator PlayShoot()
	{
		animation.Play("Start");
		yield return new WaitForSeconds(0.8f);
		MusicManager.self.PlayGunShoot();
		// The two waits add up to the full length of the Start clip.
		yield return new WaitForSeconds(animation["Start"].length - 0.8f);
		
		
		isPause = false;
		// Needs a parent carrying StartScene with a sceneCamera that has an animation.
		transform.parent.gameObject.GetComponent<StartScene>().sceneCamera.animation.Play("sceneCamera2");
		if(BearGameManager.getInstance().mInf.GetRoleId() == 8)//熊大
		{
			yield return new WaitForSeconds(0.3f);
			
			gameObject.SetActive(false);
		}
	}
}
