/// <summary>
/// The image and tile size marker segment (SIZ) of a JPEG 2000 codestream's main header: the
/// image and tile geometry and, for each component, its precision, signedness and subsampling.
/// </summary>
internal sealed class HeaderDecoder
{
    internal readonly int Width;
    internal readonly int Height;
    internal readonly int ImageOffsetX;
    internal readonly int ImageOffsetY;
    internal readonly int TileWidth;
    internal readonly int TileHeight;
    internal readonly int TileOffsetX;
    internal readonly int TileOffsetY;
    private readonly int[] precisions;
    private readonly bool[] signed;
    private readonly int[] subsamplingX;
    private readonly int[] subsamplingY;

    /// <summary>
    /// Reads the segment whose marker (FF51) is at offset in data.
    /// </summary>
    public HeaderDecoder(byte[] data, int offset)
    {
        int p = offset + 6;
        Width = ByteReader.aixk(data, p);
        Height = ByteReader.aixk(data, p + 4);
        ImageOffsetX = ByteReader.aixk(data, p + 8);
        ImageOffsetY = ByteReader.aixk(data, p + 12);
        TileWidth = ByteReader.aixk(data, p + 16);
        TileHeight = ByteReader.aixk(data, p + 20);
        TileOffsetX = ByteReader.aixk(data, p + 24);
        TileOffsetY = ByteReader.aixk(data, p + 28);
        int count = (data[p + 32] << 8) | data[p + 33];
        precisions = new int[count];
        signed = new bool[count];
        subsamplingX = new int[count];
        subsamplingY = new int[count];
        for (int c = 0; c < count; c++)
        {
            int q = p + 34 + 3 * c;
            precisions[c] = (data[q] & 0x7F) + 1;
            signed[c] = (data[q] & 0x80) != 0;
            subsamplingX[c] = data[q + 1];
            subsamplingY[c] = data[q + 2];
        }
    }

    public int GetComponentCount()
    {
        return precisions.Length;
    }

    public int GetPrecision(int component)
    {
        return precisions[component];
    }

    /// <summary>Whether the component's samples were signed before coding.</summary>
    public bool IsOriginalSigned(int component)
    {
        return signed[component];
    }

    public int GetSubsamplingX(int component)
    {
        return subsamplingX[component];
    }

    public int GetSubsamplingY(int component)
    {
        return subsamplingY[component];
    }
}
