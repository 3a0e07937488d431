/*
 * Reads three ints from data after passing kind, data and the range from offset to offset + 8 to
 * the base.
 */
using System;

[Serializable]
internal sealed class PacketHeader : RecordBase
{
	public int FirstWord;

	public int SecondWord;

	public int ThirdWord;

	protected internal PacketHeader(int kind, byte[] data, int offset, int length)
		: base(kind, data, offset, offset + 8)
	{
		// Each word starts four bytes after the previous one: offset, offset + 4, offset + 8.
		FirstWord = ByteReader.aixk(data, offset);
		SecondWord = ByteReader.aixk(data, offset + 4);
		ThirdWord = ByteReader.aixk(data, offset + 8);
	}
}
