/*
 * Holds six 16-bit values, writes them to a file stream as a fixed 12-byte record, and formats
 * them as one line of text.
 */
using System;
using System.IO;

internal sealed class Header
{
	public Header(short value1, short value2, short value3, short value4, short value5, short value6)
	{
		this.Value1 = value1;
		this.Value2 = value2;
		this.Value3 = value3;
		this.Value4 = value4;
		this.Value5 = value5;
		this.Value6 = value6;
	}

	/// <summary>
	/// Values go out in field order, two little-endian bytes each through BinaryWriter, so the
	/// stream advances by RecordSize.
	/// </summary>
	public void WriteTo(FileStream stream)
	{
		new BinaryWriter(stream).Write(this.Value1);
		new BinaryWriter(stream).Write(this.Value2);
		new BinaryWriter(stream).Write(this.Value3);
		new BinaryWriter(stream).Write(this.Value4);
		new BinaryWriter(stream).Write(this.Value5);
		new BinaryWriter(stream).Write(this.Value6);
	}

	/// <summary>
	/// Values 1–3 share one separator and values 4–6 share another, with a third separator between
	/// the two groups.
	/// </summary>
	public override string ToString()
	{
		return string.Concat(new string[]
		{
			Convert.ToString(this.Value1),
			StringTable.GetString2(1267868138),
			Convert.ToString(this.Value2),
			StringTable.GetString2(1267868138),
			Convert.ToString(this.Value3),
			StringTable.GetString2(1267884061),
			Convert.ToString(this.Value4),
			StringTable.GetString2(1267861826),
			Convert.ToString(this.Value5),
			StringTable.GetString2(1267861826),
			Convert.ToString(this.Value6)
		});
	}

	public short Value1;

	public short Value2;

	public short Value3;

	public short Value4;

	public short Value5;

	public short Value6;

	/// <summary>
	/// Six shorts at 2 bytes each: 6 × 2 = 12.
	/// </summary>
	public static readonly int RecordSize = 12;
}
