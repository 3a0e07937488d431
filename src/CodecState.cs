/// <summary>
/// One colour component of a JPEG image as compression sees it: its index, sampling factors,
/// table numbers, size in blocks, and its share of an MCU in the current scan.
/// </summary>
internal sealed class CodecState
{
    internal int componentIndex;
    internal int hSampling;
    internal int vSampling;
    internal int quantTable;
    internal int dcTable;
    internal int acTable;
    internal int widthInBlocks;

    /// <summary>Height in blocks.</summary>
    internal int Columns;

    /// <summary>Blocks across in an MCU of the scan.</summary>
    internal int Threshold;

    /// <summary>Blocks down in an MCU of the scan.</summary>
    internal int Quality;

    /// <summary>Samples across in an MCU (Threshold * 8).</summary>
    internal int Bias;

    /// <summary>Blocks across that hold image data in the last MCU column.</summary>
    internal int Scale;

    /// <summary>Block rows that hold image data in the last MCU row.</summary>
    internal int Tolerance;

    public int GetPosition()
    {
        return componentIndex;
    }

    /// <summary>The quantization table number.</summary>
    public int GetWeight()
    {
        return quantTable;
    }

    /// <summary>The DC Huffman table number.</summary>
    public int GetDepth()
    {
        return dcTable;
    }

    /// <summary>The AC Huffman table number.</summary>
    public int GetIndex()
    {
        return acTable;
    }

    /// <summary>The horizontal sampling factor.</summary>
    public int GetOffset()
    {
        return hSampling;
    }

    /// <summary>The vertical sampling factor.</summary>
    public int GetLength()
    {
        return vSampling;
    }

    /// <summary>Width in blocks.</summary>
    public int GetLimit()
    {
        return widthInBlocks;
    }
}
