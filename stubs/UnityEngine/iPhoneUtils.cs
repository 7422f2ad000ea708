// Stand-in for UnityEngine's iPhoneUtils and its movie enums (Unity engine, not available here):
// there is no screen to play a movie on, so the call is logged.
namespace UnityEngine
{
	public static class iPhoneUtils
	{
		public static void PlayMovie(string path, Color bgColor, iPhoneMovieControlMode controlMode, iPhoneMovieScalingMode scalingMode)
		{
			Debug.Log("PlayMovie " + path + " (not shown)");
		}
	}

	public enum iPhoneMovieControlMode
	{
		Hidden = 3,
	}

	public enum iPhoneMovieScalingMode
	{
		AspectFit = 1,
	}
}
