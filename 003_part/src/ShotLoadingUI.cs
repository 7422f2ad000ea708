/*
 * Loading overlay with a 10-second timeout: show starts the timer, which on expiry shows a network
 * alert and hides the overlay; hide stops the timer.
 */
using UnityEngine;
using System.Collections;

public class ShotLoadingUI : MonoBehaviour {
	private bool isShow = false;
	public void show()
	{
		UIManager.self.ShowPanel(gameObject, true);
		isShow = true;
		StartCoroutine("closeAfterDelay");
	}

	IEnumerator closeAfterDelay()
	{
		yield return new WaitForSeconds(10.0f);
		{
			Debug.Log("closeAfterDelay");
			UIManager.self.showAlertTip("网络不给力，请检查网络！", 3.3f);
			if(isShow)
				hide();
		}
	}

	public void hide()
	{
		StopCoroutine("closeAfterDelay");
		UIManager.self.ShowPanel(gameObject, false);
		isShow = false;
	}

}
