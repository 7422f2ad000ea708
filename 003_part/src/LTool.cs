using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// Reads a config that came as text (a TextAsset of a downloaded bundle) in the same form as
/// FileUtil's configs: the XML that XmlSerializer writes for a List&lt;T&gt;.
/// </summary>
public static class LTool
{
	/// <summary>
	/// Fills data from content. Empty content leaves data as it was (the caller checks
	/// data.Count).
	/// </summary>
	public static void OpenSerializedInfoByContent<T>(string content, ref List<T> data)
	{
		if (string.IsNullOrEmpty(content))
		{
			Debug.LogWarning("LTool: no content to read");
			return;
		}
		XmlSerializer serializer = new XmlSerializer(typeof(List<T>));
		using (StringReader reader = new StringReader(content))
		{
			data = (List<T>)serializer.Deserialize(reader);
		}
	}
}
