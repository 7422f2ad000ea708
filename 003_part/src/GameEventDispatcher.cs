using System.Collections.Generic;
using DorleRo;

/// <summary>
/// The game's events by tag. It is DorleRoGameEventDispatcher seen with the game's event type:
/// each OnGameEvent is registered there through one wrapper, kept so it can be removed again.
/// </summary>
public static class GameEventDispatcher
{
	private static Dictionary<OnGameEvent, DorleRoOnGameEvent> wrappers = new Dictionary<OnGameEvent, DorleRoOnGameEvent>();

	public static void dispatcherEvent(object sender, GameEvent evt)
	{
		DorleRoGameEventDispatcher.dispatcherEvent(sender, evt);
	}

	public static void addListener(string tag, OnGameEvent evt)
	{
		DorleRoGameEventDispatcher.addListener(tag, Wrap(evt));
	}

	public static void removeListener(string tag, OnGameEvent evt)
	{
		DorleRoGameEventDispatcher.removeListener(tag, Wrap(evt));
	}

	/// <summary>
	/// Equal delegates (same method and target) share one wrapper, so a listener added with
	/// new OnGameEvent(M) is removed with another new OnGameEvent(M).
	/// </summary>
	private static DorleRoOnGameEvent Wrap(OnGameEvent evt)
	{
		DorleRoOnGameEvent wrapper;
		if (!wrappers.TryGetValue(evt, out wrapper))
		{
			wrapper = delegate(object sender, DorleRoGameEvent e)
			{
				GameEvent gameEvent = e as GameEvent;
				if (gameEvent != null)
				{
					evt(sender, gameEvent);
				}
			};
			wrappers.Add(evt, wrapper);
		}
		return wrapper;
	}
}
