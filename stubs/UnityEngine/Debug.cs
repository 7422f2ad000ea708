// Stand-in for UnityEngine's Debug (Unity engine, not available here): logs go to standard output
// with a level prefix; nothing is drawn.
using System;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) => Write("[Log] ", message);
		public static void LogWarning(object message) => Write("[Warning] ", message);
		public static void LogError(object message) => Write("[Error] ", message);

		// Lines are drawn in the scene view only; there is none here.
		public static void DrawLine(Vector3 start, Vector3 end) { }

		static void Write(string prefix, object message) => Console.Out.WriteLine(prefix + (message ?? "Null"));
	}
}
