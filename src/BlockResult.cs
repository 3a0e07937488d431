/// <summary>
/// The coded data of one JPEG 2000 code-block as the packets of its layers deliver it, for the
/// decoder's entropy coder (ISO/IEC 15444-1 B.10): its place and size in the subband, the data
/// (the codeword segments of the layers read, back to back), its length, the number of
/// most-significant bit-planes that are all zero, the coding passes included and, where the
/// passes are terminated separately, the length of each terminated segment.
/// </summary>
internal sealed class BlockResult
{
    public int X;
    public int Y;
    public int Width;
    public int Height;
    public byte[] Data;
    public int Length;
    public int ZeroBitPlanes;
    public int PassCount;
    public int FirstLayer;
    public int SegmentCount;
    public int[] SegmentLengths;
    /// <summary>Whether more layers may still add data to it.</summary>
    public bool Progressive;
}
