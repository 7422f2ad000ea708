// Stand-in for UnityEngine's RuntimePlatform (Unity engine, not available here): the platforms the
// scripts test for, with Unity's numeric values.
namespace UnityEngine
{
	public enum RuntimePlatform
	{
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		WP8Player = 21,
	}
}
