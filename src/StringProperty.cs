/// <summary>
/// Stores text as one byte per character under PropertyKey.svn and reads it back by widening each
/// byte to a char.
/// </summary>
internal sealed class StringProperty : Property
{
	public StringProperty(
		bool		isExplicit,
		byte[]		bytes)
		: base(PropertyKey.svn, isExplicit, bytes)
	{
	}

	public StringProperty(
		bool	isExplicit,
		string	strings)
		: base(PropertyKey.svn, isExplicit, ToBytes(strings))
	{
	}

	private static byte[] ToBytes(
		string	text)
	{
		byte[] bytes = new byte[text.Length];

		int index = 0;
		while (index != text.Length)
		{
			// The cast keeps only the low eight bits, so a character above U+00FF is stored
			// altered; for example, U+0141 becomes 0x41.
			bytes[index] = (byte)text[index];
			index++;
		}

		return bytes;
	}

	public string ToLatin1String()
	{
		char[] chars = new char[jah.Length];

		int index = 0;
		while (index != chars.Length)
		{
			chars[index] = (char)(jah[index] & 0xff);
			index++;
		}
		return new string(chars);
	}
}
