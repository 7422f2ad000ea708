/*
 * Exit prompt: closing hides the panel, and confirming quits the application.
 */
using UnityEngine;

public class ExitGameUI : MonoBehaviour 
{
	void OnClose()
	{
		UIManager.self.ShowPanel(this.gameObject, false);
	}

	void OnSure()
	{
		Application.Quit();
	}

}
