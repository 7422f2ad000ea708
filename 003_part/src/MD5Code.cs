using System;
using System.Text;

/// <summary>
/// Encoding of the values the game saves (coins, lives, scores, counts), so they are not kept as
/// plain numbers. It is reversible: Decode(Encode(x)) == x, and callers parse the decoded text.
/// </summary>
public static class MD5Code
{
	// Mixed into each byte, so the saved text is not the plain Base64 of the value.
	private const string KEY = "MD5Code";

	public static string Encode(string value)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(value);
		return Convert.ToBase64String(Mix(bytes));
	}

	public static string Decode(string value)
	{
		byte[] bytes = Convert.FromBase64String(value);
		return Encoding.UTF8.GetString(Mix(bytes));
	}

	private static byte[] Mix(byte[] bytes)
	{
		for (int i = 0; i < bytes.Length; i++)
		{
			bytes[i] = (byte)(bytes[i] ^ KEY[i % KEY.Length]);
		}
		return bytes;
	}
}
