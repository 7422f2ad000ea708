using System;
using System.Text.RegularExpressions;

/// <summary>
/// Text helpers shared by the config readers (roles, pets, missions, experience, server awards).
/// </summary>
public class ProjectUtil
{
	public static ProjectUtil self = new ProjectUtil();

	/// <summary>
	/// Turns each \uXXXX escape (hex digits in either case) into its character; any other text
	/// is left as it is. The configs keep their Chinese text escaped this way.
	/// </summary>
	public string uncode(string str)
	{
		Regex reg = new Regex(@"(?i)\\u([0-9a-f]{4})");
		return reg.Replace(str, delegate(Match match)
		{
			return ((char)Convert.ToInt32(match.Groups[1].Value, 16)).ToString();
		});
	}
}
