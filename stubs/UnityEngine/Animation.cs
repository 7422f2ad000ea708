// Stand-in for UnityEngine's Animation (Unity engine, not available here): plays named clips by
// keeping each clip's state and advancing its time with Time.time; no pose is drawn. A clip the
// model does not have (the art is missing) is a blank placeholder clip made on first use.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		readonly List<AnimationState> queued = new List<AnimationState>();
		float lastTime;

		// The clip that Play() plays.
		public AnimationClip clip { get; set; }

		public AnimationState this[string name]
		{
			get
			{
				Advance();
				return State(name);
			}
		}

		public bool isPlaying
		{
			get
			{
				Advance();
				foreach (var s in states.Values)
					if (s.playing) return true;
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			Advance();
			return states.TryGetValue(name, out var s) && s.playing;
		}

		public AnimationClip GetClip(string name) => State(name).clip;

		public bool Play() => clip != null && Play(clip.name);

		// Starts the clip from its beginning and stops the others.
		public bool Play(string name)
		{
			Advance();
			var s = State(name);
			StopAll();
			s.Start();
			return true;
		}

		// No blending here: the clip takes over at once, carrying on if it already plays.
		public void CrossFade(string name)
		{
			Advance();
			var s = State(name);
			bool wasPlaying = s.playing;
			StopAll();
			if (wasPlaying) s.playing = true;
			else s.Start();
		}

		// Starts the clip once the playing ones have finished (PlayNow: at once, beside them).
		public AnimationState PlayQueued(string name, QueueMode queue = QueueMode.CompleteOthers)
		{
			Advance();
			var s = State(name);
			if (queue == QueueMode.PlayNow || !AnyPlaying()) s.Start();
			else queued.Add(s);
			return s;
		}

		public AnimationState CrossFadeQueued(string name) => PlayQueued(name);

		public void Stop()
		{
			Advance();
			StopAll();
		}

		// Applies the current pose; there is no pose here.
		public void Sample() { }

		AnimationState State(string name)
		{
			if (!states.TryGetValue(name, out var s))
			{
				var c = clip != null && clip.name == name ? clip : new AnimationClip { name = name };
				s = new AnimationState(name, c);
				states[name] = s;
			}
			return s;
		}

		void StopAll()
		{
			queued.Clear();
			foreach (var s in states.Values)
			{
				s.playing = false;
				s.time = 0f;
			}
		}

		bool AnyPlaying()
		{
			foreach (var s in states.Values)
				if (s.playing) return true;
			return false;
		}

		// Moves playing clips on by the game time passed since the last look, ends clips that play
		// once, then starts the next queued clip.
		void Advance()
		{
			float now = Time.time;
			float dt = now - lastTime;
			lastTime = now;
			if (dt <= 0f || !enabled) return;
			foreach (var s in states.Values)
				if (s.playing) s.Step(dt);
			while (queued.Count > 0 && !AnyPlaying())
			{
				var next = queued[0];
				queued.RemoveAt(0);
				next.Start();
			}
		}
	}

	public enum QueueMode
	{
		CompleteOthers = 0,
		PlayNow = 2,
	}
}
