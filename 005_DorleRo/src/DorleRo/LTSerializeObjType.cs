using System;

namespace DorleRo
{
	/// <summary>
	/// How a serialized field is stored; List or Array is combined with the element's kind by |.
	/// The upper-case names are the spellings of older module scripts.
	/// </summary>
	[Flags]
	public enum LTSerializeObjType
	{
		Int = 1,
		Float = 2,
		String = 4,
		GameObject = 8,
		Transform = 16,
		UIItem = 32,
		MonoRef = 64,
		CustomSerializeClass = 128,
		List = 256,
		Array = 512,

		INT = Int,
		STRING = String,
		GAMEOBJECT = GameObject,
		GAMEOBJECT_COM = Transform,
		UI = UIItem,
		ASSETBUNDLE = UIItem,
		ASSETBUNDLE_LIST_COM = List | MonoRef,
	}
}
