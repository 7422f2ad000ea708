namespace DorleRo
{
	/// <summary>
	/// Raised with the atlas name when a dynamic atlas gets a new local or server atlas.
	/// </summary>
	public delegate void OnDyanmicAtlasChanged(string atlasName);
}
