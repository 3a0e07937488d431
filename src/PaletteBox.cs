/// <summary>
/// The JP2 palette box ('pclr'): a number of entries, each with a value for every palette column;
/// each column has its own bit depth and signedness.
/// </summary>
internal sealed class PaletteBox : ProfileBase
{
    private readonly int[] depths;
    private readonly bool[] signed;
    private readonly int[][] entries;

    public PaletteBox(IStreamCodec stream, int position)
        : base(stream, position)
    {
        byte[] header = new byte[3];
        zle.Write(zlh);
        zle.WriteBlock(header, 0, 3);
        int entryCount = ReadUnsigned(header, 0, 2);
        int columnCount = header[2];
        byte[] depthBytes = new byte[columnCount];
        zle.WriteBlock(depthBytes, 0, columnCount);
        depths = new int[columnCount];
        signed = new bool[columnCount];
        int rowSize = 0;
        for (int c = 0; c < columnCount; c++)
        {
            depths[c] = (depthBytes[c] & 0x7F) + 1;
            signed[c] = (depthBytes[c] & 0x80) != 0;
            rowSize += (depths[c] + 7) / 8;
        }
        byte[] data = new byte[entryCount * rowSize];
        zle.WriteBlock(data, 0, data.Length);
        entries = new int[entryCount][];
        int p = 0;
        for (int e = 0; e < entryCount; e++)
        {
            entries[e] = new int[columnCount];
            for (int c = 0; c < columnCount; c++)
            {
                int size = (depths[c] + 7) / 8;
                int value = ReadUnsigned(data, p, size);
                p += size;
                if (signed[c] && (value & (1 << (depths[c] - 1))) != 0)
                {
                    value -= 1 << depths[c];
                }
                entries[e][c] = value;
            }
        }
    }

    public int GetEntryCount()
    {
        return entries.Length;
    }

    public int GetBitDepth(int column)
    {
        return depths[column];
    }

    public bool IsSigned(int column)
    {
        return signed[column];
    }

    public int GetEntry(int column, int entry)
    {
        return entries[entry][column];
    }

    public override string ToString()
    {
        return "[PaletteBox nentries= " + entries.Length + ", ncolumns= " + depths.Length + "]";
    }
}
