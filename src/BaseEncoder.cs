/// <summary>
/// Conversions between strings and bytes that keep one byte for each character.
/// </summary>
internal static class BaseEncoder
{
	/// <summary>
	/// The low byte of each character: "ab" gives 61 62.
	/// </summary>
	public static byte[] ikq(char[] text)
	{
		byte[] bytes = new byte[text.Length];
		for (int i = 0; i < text.Length; i++)
		{
			bytes[i] = (byte)text[i];
		}
		return bytes;
	}

	public static byte[] ikq(string text)
	{
		return ikq(text.ToCharArray());
	}

	/// <summary>
	/// One character for each byte, such as the ASCII letters of hex or base-64 text.
	/// </summary>
	public static string EncodeLower(byte[] bytes)
	{
		char[] text = new char[bytes.Length];
		for (int i = 0; i < bytes.Length; i++)
		{
			text[i] = (char)bytes[i];
		}
		return new string(text);
	}
}
