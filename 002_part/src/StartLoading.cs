/*
 * On start, plays the intro movie with hidden controls and aspect-fit scaling, then begins loading
 * scene index 1 in the background.
 */
using UnityEngine;

public class StartLoading : MonoBehaviour 
{
	void Start ()
	{
		iPhoneUtils.PlayMovie("let_2.mp4", Color.black, iPhoneMovieControlMode.Hidden, iPhoneMovieScalingMode.AspectFit);
		Application.LoadLevelAsync(1);	
	}
}
