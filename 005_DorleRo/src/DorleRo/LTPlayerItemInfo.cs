namespace DorleRo
{
	/// <summary>
	/// One of the player's items as the game reports it to a module.
	/// </summary>
	public class LTPlayerItemInfo
	{
		public int itemId;
		public string name;
		public int Count;
		public int Level;
		public string tag;
		public string spriteName;
		public string description;
	}
}
