using DorleRo;

/// <summary>
/// An event of the game, named by its Tag (ShoesEvent, ItemCountChangedEvent). It travels on the
/// one dispatcher the game and its modules share, DorleRoGameEventDispatcher.
/// </summary>
public class GameEvent : DorleRoGameEvent
{
	public GameEvent(string tag) : base(tag)
	{
	}
}
