using System;

namespace DorleRo
{
	/// <summary>
	/// Marks a field of a module script that DorleRoControler.DeSerializeObj fills from the
	/// prefab's DorleRoSerializeMonos, and says how the value is stored there.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field)]
	public class LTSerializeObjAttr : Attribute
	{
		public LTSerializeObjType type;
	}
}
