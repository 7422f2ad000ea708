// Stand-in for UnityEngine's Time (Unity engine, not available here): frame time from EngineHost's
// fixed 1/30 s frames, so runs repeat exactly. timeScale scales deltaTime and time, as in Unity.
namespace UnityEngine
{
	public static class Time
	{
		static float scale = 1f;
		static double now, realNow, levelStart, fixedBacklog;

		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float fixedDeltaTime { get; set; } = EngineHost.FrameTime;
		public static float time => (float)now;
		public static float timeSinceLevelLoad => (float)(now - levelStart);
		public static float realtimeSinceStartup => (float)realNow;
		public static int frameCount { get; private set; }

		public static float timeScale
		{
			get => scale;
			set => scale = value < 0f ? 0f : value;
		}

		internal static double timeAsDouble => now;

		internal static void AdvanceFrame(float frameTime)
		{
			frameCount++;
			unscaledDeltaTime = frameTime;
			deltaTime = frameTime * scale;
			now += (double)frameTime * scale;
			realNow += frameTime;
			fixedBacklog += (double)frameTime * scale;
		}

		// How many FixedUpdate steps this frame owes (one a frame at timeScale 1).
		internal static int TakeFixedSteps()
		{
			int n = 0;
			while (fixedDeltaTime > 0f && fixedBacklog + 1e-6 >= fixedDeltaTime && n < 10)
			{
				fixedBacklog -= fixedDeltaTime;
				n++;
			}
			return n;
		}

		internal static void LevelLoaded() { levelStart = now; }

		internal static void Reset()
		{
			scale = 1f;
			now = realNow = levelStart = fixedBacklog = 0;
			deltaTime = unscaledDeltaTime = 0f;
			fixedDeltaTime = EngineHost.FrameTime;
			frameCount = 0;
		}
	}
}
