// Stand-in for UnityEngine's Input, Touch and TouchPhase (Unity engine, not available here): keys,
// mouse and touches come from a queue of frames that the start fills (EngineHost.QueueKey/QueueSwipe/
// QueueTap); each EngineHost.Step plays one queued frame. With the queue empty nothing is pressed.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4,
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		class Frame
		{
			public readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
			public bool mouseHeld;
			public Vector3? mousePosition;
			public Touch[] touches = new Touch[0];
		}

		static readonly Queue<Frame> queue = new Queue<Frame>();
		static Frame current = new Frame(), previous = new Frame();
		static Vector3 mousePos;
		internal static Vector3 accelerationValue = new Vector3(0f, 0f, -1f);

		public static bool GetKey(KeyCode key) => current.keys.Contains(key);
		public static bool GetKeyDown(KeyCode key) => current.keys.Contains(key) && !previous.keys.Contains(key);
		public static bool GetKeyUp(KeyCode key) => !current.keys.Contains(key) && previous.keys.Contains(key);

		public static bool anyKey => current.keys.Count > 0 || current.mouseHeld;
		public static bool anyKeyDown
		{
			get
			{
				foreach (var k in current.keys) if (!previous.keys.Contains(k)) return true;
				return current.mouseHeld && !previous.mouseHeld;
			}
		}

		// Only the left button (0) is ever pressed: touches act as it, as on a phone.
		public static bool GetMouseButton(int button) => button == 0 && current.mouseHeld;
		public static bool GetMouseButtonDown(int button) => button == 0 && current.mouseHeld && !previous.mouseHeld;
		public static bool GetMouseButtonUp(int button) => button == 0 && !current.mouseHeld && previous.mouseHeld;

		public static Vector3 mousePosition => mousePos;

		public static int touchCount => current.touches.Length;
		public static Touch[] touches => (Touch[])current.touches.Clone();
		public static Touch GetTouch(int index) => current.touches[index];
		public static bool multiTouchEnabled { get; set; } = true;

		public static Vector3 acceleration => accelerationValue;

		// Keyboard axes: arrows or WASD give -1, 0 or 1.
		public static float GetAxis(string axisName)
		{
			switch (axisName)
			{
				case "Horizontal": return Axis(KeyCode.LeftArrow, KeyCode.A, KeyCode.RightArrow, KeyCode.D);
				case "Vertical": return Axis(KeyCode.DownArrow, KeyCode.S, KeyCode.UpArrow, KeyCode.W);
				default: return 0f;
			}
		}

		public static float GetAxisRaw(string axisName) => GetAxis(axisName);

		static float Axis(KeyCode neg1, KeyCode neg2, KeyCode pos1, KeyCode pos2)
		{
			float v = 0f;
			if (GetKey(neg1) || GetKey(neg2)) v -= 1f;
			if (GetKey(pos1) || GetKey(pos2)) v += 1f;
			return v;
		}

		// ---- the queue (EngineHost) ----

		// Down for one frame, then up.
		internal static void QueueKey(KeyCode key)
		{
			var f = new Frame();
			f.keys.Add(key);
			queue.Enqueue(f);
			queue.Enqueue(new Frame());
		}

		// One finger from 'from' to 'to' over 'frames' frames (at least 2): Began, Moved..., Ended;
		// the mouse button is held along the same path.
		internal static void QueueSwipe(Vector2 from, Vector2 to, int frames)
		{
			if (frames < 2) frames = 2;
			Vector2 last = from;
			for (int i = 0; i < frames; i++)
			{
				float t = (float)i / (frames - 1);
				var pos = new Vector2(from.x + (to.x - from.x) * t, from.y + (to.y - from.y) * t);
				var phase = i == 0 ? TouchPhase.Began : i == frames - 1 ? TouchPhase.Ended : TouchPhase.Moved;
				queue.Enqueue(TouchFrame(pos, pos - last, phase, i < frames - 1));
				last = pos;
			}
		}

		internal static void QueueTap(Vector2 position)
		{
			queue.Enqueue(TouchFrame(position, new Vector2(0f, 0f), TouchPhase.Began, true));
			queue.Enqueue(TouchFrame(position, new Vector2(0f, 0f), TouchPhase.Ended, false));
		}

		static Frame TouchFrame(Vector2 pos, Vector2 delta, TouchPhase phase, bool held)
		{
			var touch = new Touch { fingerId = 0, position = pos, deltaPosition = delta, deltaTime = EngineHost.FrameTime, tapCount = 1, phase = phase };
			return new Frame { mouseHeld = held, mousePosition = new Vector3(pos.x, pos.y, 0f), touches = new[] { touch } };
		}

		internal static void NextFrame()
		{
			previous = current;
			current = queue.Count > 0 ? queue.Dequeue() : new Frame();
			if (current.mousePosition.HasValue) mousePos = current.mousePosition.Value;
		}

		internal static void Reset()
		{
			queue.Clear();
			current = new Frame();
			previous = new Frame();
			mousePos = new Vector3(0f, 0f, 0f);
			accelerationValue = new Vector3(0f, 0f, -1f);
		}
	}
}
