namespace DorleRo
{
	/// <summary>
	/// A listener of DorleRoGameEventDispatcher.
	/// </summary>
	public delegate void DorleRoOnGameEvent(object sender, DorleRoGameEvent evt);
}
