using UnityEngine;

namespace DorleRo
{
	/// <summary>
	/// Runs one download coroutine on its own object; the downloader destroys the object when
	/// the download ends, which also stops anything left running on it.
	/// </summary>
	public class DorleRoDownRef : MonoBehaviour
	{
	}
}
