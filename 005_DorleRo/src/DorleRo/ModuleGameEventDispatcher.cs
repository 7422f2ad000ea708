/*
 * Static event bus keyed by tag string: each listener in a tag's list is called in order of
 * adding. Removals during dispatch are put in cacheRemove and applied when the outermost dispatch
 * ends. This keeps the list being walked unchanged while callbacks run, even with nested
 * dispatches.
 */
using System;
using System.Collections.Generic;

namespace DorleRo
{
	public class DorleRoGameEvent
	{
		public string Tag;

		public DorleRoGameEvent(string tag)
		{
			Tag = tag;
		}
	}

	public class DorleRoGameEventDispatcher
	{
		// Static data
		private static Dictionary<string, List<DorleRoOnGameEvent>> events = new Dictionary<string, List<DorleRoOnGameEvent>>();

		private static List<KeyValuePair<string, DorleRoOnGameEvent>> cacheRemove = new List<KeyValuePair<string, DorleRoOnGameEvent>>();

		private static bool isDispatching = false;

		// Methods
		public static void dispatcherEvent(object sender, DorleRoGameEvent evt)
		{
			if (evt == null)
			{
				return;
			}

			// Saved so a nested dispatch leaves the flag true and only the outermost call applies
			// pending removals.
			bool wasDispatching = isDispatching;
			isDispatching = true;
			if (events.ContainsKey(evt.Tag))
			{
				List<DorleRoOnGameEvent> e = events[evt.Tag];
				// Listeners added during dispatch go past this count and are not called this pass.
				int count = e.Count;
				for (int i = 0; i < count; i++)
				{
					DorleRoOnGameEvent item = e[i];
					if (item != null)
					{
						item(sender, evt);
					}
				}
			}

			if (!wasDispatching && cacheRemove.Count > 0)
			{
				foreach (KeyValuePair<string, DorleRoOnGameEvent> item in cacheRemove)
				{
					if (events.ContainsKey(item.Key)) events[item.Key].Remove(item.Value);
				}

				cacheRemove.Clear();
			}
			isDispatching = wasDispatching;
		}

		public static void addListener(string tag, DorleRoOnGameEvent evt)
		{
			if (!events.ContainsKey(tag))
			{
				events.Add(tag, new List<DorleRoOnGameEvent>());
			}
			// Adding the same delegate twice to a tag is ignored.
			if (!events[tag].Contains(evt))
			{
				events[tag].Add(evt);
			}
		}

		public static void removeListener(string tag, DorleRoOnGameEvent evt)
		{
			if (isDispatching)
			{
				cacheRemove.Add(new KeyValuePair<string, DorleRoOnGameEvent>(tag, evt));
				return;
			}

			if (events.ContainsKey(tag))
			{
				if (events[tag].Contains(evt))
				{
					events[tag].Remove(evt);
				}
			}
		}

		/// <summary>
		/// Also drops pending removals, so nothing from before the clear is applied later.
		/// </summary>
		public static void ClearSceneListeners()
		{
			events.Clear();
			cacheRemove.Clear();
		}
	}
}
