/*
 * Activity result holder: a status code plus a payload of type, image and value.
 */
using UnityEngine;

public class AldeniaActivity
{
	public int status = -1;
	public AldeniatActivityData data = null;
}

public class AldeniatActivityData
{
	public int type = -1;
	public string image = "";
	public string value = "";
}
