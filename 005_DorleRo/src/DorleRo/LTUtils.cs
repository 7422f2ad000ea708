using System.IO;
using System.Xml.Serialization;

namespace DorleRo
{
	public static class LTUtils
	{
		/// <summary>
		/// Reads a config text into obj: the XML that XmlSerializer writes for T (public fields
		/// by name), as FileUtil's configs are. Empty content leaves obj at its default.
		/// </summary>
		public static void OpenSerializedInfoByContent<T>(string content, out T obj)
		{
			obj = default(T);
			if (string.IsNullOrEmpty(content))
			{
				return;
			}
			using (StringReader reader = new StringReader(content))
			{
				obj = (T)new XmlSerializer(typeof(T)).Deserialize(reader);
			}
		}
	}
}
