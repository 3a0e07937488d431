/// <summary>
/// A table of small unsigned values packed into ints (eight 4-bit values to an int): the class and
/// state tables of the charset state machines are stored this way.
/// </summary>
internal sealed class BlockTransform
{
    /// <summary>log2 of the values per int (8 values of 4 bits).</summary>
    internal const int aeik = 3;
    /// <summary>Mask of a value's position within its int.</summary>
    internal const int aein = 7;
    /// <summary>log2 of the bits per value (4).</summary>
    internal const int aeiq = 2;
    /// <summary>Mask of one value.</summary>
    internal const int aeit = 0x0F;

    private readonly int indexShift;
    private readonly int shiftMask;
    private readonly int bitShift;
    private readonly int unitMask;
    private readonly int[] data;

    internal BlockTransform(int indexShift, int shiftMask, int bitShift, int unitMask, int[] data)
    {
        this.indexShift = indexShift;
        this.shiftMask = shiftMask;
        this.bitShift = bitShift;
        this.unitMask = unitMask;
        this.data = data;
    }

    /// <summary>Packs eight 4-bit values into one int, the first value in the lowest bits.</summary>
    internal static int aejb(int a, int b, int c, int d, int e, int f, int g, int h)
    {
        return a | (b << 4) | (c << 8) | (d << 12) | (e << 16) | (f << 20) | (g << 24) | (h << 28);
    }

    /// <summary>The value at index.</summary>
    internal int Map(int index)
    {
        return (data[index >> indexShift] >> ((index & shiftMask) << bitShift)) & unitMask;
    }
}
