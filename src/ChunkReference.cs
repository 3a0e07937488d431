/// <summary>
/// A reference to a block of a profile or box: its offset and its size, each a big-endian 32-bit
/// value.
/// </summary>
internal struct ChunkReference
{
    public int Offset;

    public int Size;

    public ChunkReference(int offset, int size)
    {
        Offset = offset;
        Size = size;
    }

    public override string ToString()
    {
        return Offset + "+" + Size;
    }
}
