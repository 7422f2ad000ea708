// Stand-in for UnityEngine's Coroutine, YieldInstruction, WaitForSeconds, WaitForEndOfFrame and
// WaitForFixedUpdate (Unity engine, not available here): what a coroutine can wait for. EngineHost
// resumes the coroutine when its wait is over.
using System.Collections;

namespace UnityEngine
{
	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal readonly string methodName;
		internal bool done;
		// What the coroutine waits for now (null: the next frame).
		internal object waitingFor;
		internal double resumeTime;
		// The frame of the last yield: a coroutine goes on at the earliest in the next frame.
		internal int lastFrame = -1;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			this.owner = owner;
			this.routine = routine;
			this.methodName = methodName;
		}
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}
}
