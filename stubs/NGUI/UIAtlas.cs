// Stand-in for NGUI's UIAtlas (NGUI library, not available here): a set of named sprites.
// The atlas art is not here, so every atlas is a blank placeholder: it answers each sprite name it
// is asked for with a blank sprite of size 0 (no art), kept from then on, so code that sizes a
// widget from its sprite keeps working.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour
{
	List<UISpriteData> mSprites = new List<UISpriteData>();

	public UISpriteData GetSprite(string name)
	{
		if (string.IsNullOrEmpty(name)) return null;
		foreach (UISpriteData sd in mSprites)
			if (sd.name == name) return sd;
		UISpriteData blank = new UISpriteData { name = name };
		mSprites.Add(blank);
		return blank;
	}
}
