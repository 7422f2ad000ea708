// Stand-in for UnityEngine's MonoBehaviour (Unity engine, not available here): the base of the game's
// scripts. Coroutines and Invoke timers are run by EngineHost's player loop.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public bool useGUILayout { get; set; } = true;

		public static void print(object message) => Debug.Log(message);

		// ---- coroutines ----

		public Coroutine StartCoroutine(IEnumerator routine) => EngineHost.StartRoutine(this, routine, null);

		public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);

		public Coroutine StartCoroutine(string methodName, object value)
		{
			var routine = EngineHost.CallByName(this, methodName, value, true) as IEnumerator;
			if (routine == null)
			{
				Debug.LogError("Coroutine '" + methodName + "' couldn't be started! (" + GetType().Name + ")");
				return new Coroutine(this, null, methodName) { done = true };
			}
			return EngineHost.StartRoutine(this, routine, methodName);
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine) => StartCoroutine(routine);

		public void StopCoroutine(string methodName) => EngineHost.StopRoutines(this, c => c.methodName == methodName);
		public void StopCoroutine(IEnumerator routine) => EngineHost.StopRoutines(this, c => c.routine == routine);
		public void StopCoroutine(Coroutine routine) => EngineHost.StopRoutines(this, c => c == routine);
		public void StopAllCoroutines() => EngineHost.StopRoutines(this, c => true);

		// ---- timed calls ----

		public void Invoke(string methodName, float time) => EngineHost.AddInvoke(this, methodName, time, -1f);

		public void InvokeRepeating(string methodName, float time, float repeatRate) => EngineHost.AddInvoke(this, methodName, time, repeatRate);

		public void CancelInvoke() => EngineHost.CancelInvokes(this, null);
		public void CancelInvoke(string methodName) => EngineHost.CancelInvokes(this, methodName);

		public bool IsInvoking() => EngineHost.IsInvoking(this, null);
		public bool IsInvoking(string methodName) => EngineHost.IsInvoking(this, methodName);
	}
}
