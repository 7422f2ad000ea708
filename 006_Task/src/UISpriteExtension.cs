using UnityEngine;

namespace DorleRo
{
	public static class UISpriteExtension
	{
		/// <summary>
		/// Shows spriteName on the sprite. When the sprite's atlas is a dynamic one, the server's
		/// version of the picture is used first (and the change waits until that atlas is ready).
		/// </summary>
		public static void SetImageSprite(this UISprite sprite, string spriteName)
		{
			LTDynamicAtlas dynamicAtlas = sprite.atlas == null ? null : LTDynamicAtlas.Get(sprite.atlas.name);
			if (dynamicAtlas != null)
			{
				dynamicAtlas.SetSprite(sprite, spriteName, false);
			}
			else
			{
				sprite.spriteName = spriteName;
			}
		}
	}
}
