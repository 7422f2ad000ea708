// Stand-in for UnityEngine's AsyncOperation (Unity engine, not available here): a scene load from
// Application.LoadLevelAsync, done when EngineHost has loaded the scene at the end of a frame.
namespace UnityEngine
{
	public class AsyncOperation : YieldInstruction
	{
		internal bool done;

		public bool isDone => done;
		public float progress => done ? 1f : 0f;
		public bool allowSceneActivation { get; set; } = true;
		public int priority { get; set; }
	}
}
