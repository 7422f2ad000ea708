/*
 * Component holding a page id and name, each marked for int or string serialization.
 */
using DorleRo;
using UnityEngine;

public class LTLogPage : MonoBehaviour
{
	[LTSerializeObjAttr(type = LTSerializeObjType.Int)]
	public int pageId;

	[LTSerializeObjAttr(type = LTSerializeObjType.String)]
	public string CN_Name = "";
}
