using System;
using System.Collections.Generic;
using UnityEngine;

namespace DorleRo
{
	/// <summary>
	/// Named timers that tick on the player loop. Each name has one timer object that outlives
	/// scene loads; Begin on a running timer starts it over.
	/// </summary>
	public class DorleRoTimer : MonoBehaviour
	{
		private static Dictionary<string, DorleRoTimer> timers = new Dictionary<string, DorleRoTimer>();

		private double duration;
		private int tickCount;
		private bool isLoop;
		private Action<int, bool> onTick;
		// Kept in double: a wait of weeks, added up 1/30 s at a time, would stall in a float.
		private double elapsed;
		private int ticksDone;
		private bool isRunning;

		public static DorleRoTimer Get(string name)
		{
			DorleRoTimer timer;
			if (!timers.TryGetValue(name, out timer) || timer == null)
			{
				GameObject timerObject = new GameObject("DorleRoTimer_" + name);
				DontDestroyOnLoad(timerObject);
				timer = timerObject.AddComponent<DorleRoTimer>();
				timers[name] = timer;
			}
			return timer;
		}

		/// <summary>
		/// Runs for seconds. With tickCount above zero the time is split into that many steps and
		/// onTick(stepsReached, false) reports new steps (at most once a frame); at the end comes
		/// onTick(tickCount, true), and isLoop then starts the timer over.
		/// </summary>
		public void Begin(float seconds, int tickCount, bool isLoop, Action<int, bool> onTick)
		{
			this.duration = seconds;
			this.tickCount = tickCount;
			this.isLoop = isLoop;
			this.onTick = onTick;
			elapsed = 0;
			ticksDone = 0;
			isRunning = true;
		}

		void Update()
		{
			if (!isRunning)
			{
				return;
			}
			elapsed += Time.deltaTime;
			Action<int, bool> callback = onTick;
			if (elapsed >= duration)
			{
				int endCount = Math.Max(tickCount, 0);
				// Cleared before the callback, which may Begin this timer again.
				isRunning = isLoop;
				elapsed = 0;
				ticksDone = 0;
				if (callback != null)
				{
					callback(endCount, true);
				}
				return;
			}
			if (tickCount > 0)
			{
				int reached = (int)(elapsed / duration * tickCount);
				if (reached > ticksDone)
				{
					ticksDone = reached;
					if (callback != null)
					{
						callback(reached, false);
					}
				}
			}
		}
	}
}
