using System.Text;

/// <summary>
/// One entry of a rich-text font table: its number, its name and its character set, which decides
/// how the bytes of text written in the font are read.
/// </summary>
internal sealed class ColorEntry
{
	private int index;

	private int charset;

	internal string Name;

	internal ColorEntry(int index)
	{
		this.index = index;
		Name = string.Empty;
	}

	internal int Index()
	{
		return index;
	}

	/// <summary>
	/// The entry's number in the font table.
	/// </summary>
	internal int xth()
	{
		return index;
	}

	internal int GetIndex()
	{
		return index;
	}

	/// <summary>
	/// Takes a word of the font's table entry: the font number or the character set; the family and
	/// pitch words do not change how text is read.
	/// </summary>
	internal void Apply(ConfigOption option, int value)
	{
		if (option == ConfigOption.qay)
		{
			index = value;
		}
		else if (option == ConfigOption.Option426)
		{
			charset = value;
		}
	}

	/// <summary>
	/// The Windows code page of the font's character set.
	/// </summary>
	internal int CodePage()
	{
		switch (charset)
		{
		case 128: return 932;
		case 129: return 949;
		case 130: return 1361;
		case 134: return 936;
		case 136: return 950;
		case 161: return 1253;
		case 162: return 1254;
		case 163: return 1258;
		case 177: return 1255;
		case 178: return 1256;
		case 186: return 1257;
		case 204: return 1251;
		case 222: return 874;
		case 238: return 1250;
		default: return 1252;
		}
	}

	/// <summary>
	/// True for the East Asian character sets, whose characters may take two bytes.
	/// </summary>
	internal bool IsDoubleByte()
	{
		int codePage = CodePage();
		return codePage == 932 || codePage == 936 || codePage == 949 || codePage == 950 || codePage == 1361;
	}

	internal string Decode(byte value)
	{
		return Encoding.GetEncoding(CodePage()).GetString(new byte[] { value });
	}

	internal string Decode(byte lead, byte trail)
	{
		return Encoding.GetEncoding(CodePage()).GetString(new byte[] { lead, trail });
	}
}
