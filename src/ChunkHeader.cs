/// <summary>
/// Reads a header record from a byte buffer at fixed offsets through ByteReader: Tag at offset,
/// Length and Primary at offset + 4, Secondary and Flags at offset + 12.
/// </summary>
internal sealed class ChunkHeader : RecordBase
{
	public int Tag;

	public int Length;

	public ChunkReference Primary;

	public ChunkReference Secondary;

	public int Flags;

	protected internal ChunkHeader(int kind, byte[] buffer, int offset, int size)
		: base(kind, buffer, offset, offset + 8)
	{
		Tag = ByteReader.aixk(buffer, offset);
		Length = ByteReader.aixk(buffer, offset + 4);
		Primary = ByteReader.oot(buffer, offset + 4);
		Secondary = ByteReader.oot(buffer, offset + 12);
		Flags = ByteReader.aixk(buffer, offset + 12);
	}
}
