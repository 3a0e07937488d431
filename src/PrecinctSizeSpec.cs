/// <summary>
/// The precinct sizes of each JPEG 2000 tile-component (ISO/IEC 15444-1 A.6.1, B.6): per
/// resolution level the base-2 exponents of the precinct width and height, held as int[2][]
/// (widths, heights; the last entry serves the higher levels); without precinct partitioning
/// every precinct is 2^15 square (DefaultExponent).
/// </summary>
internal sealed class PrecinctSizeSpec : SlotSource
{
    public const int DefaultExponent = 15;

    public PrecinctSizeSpec(int tileCount, int componentCount, byte specType)
        : base(tileCount, componentCount, specType)
    {
    }

    private int Exponent(int tile, int component, int level, int axis)
    {
        int[][] sizes = (int[][])__nbd73bbb574f5140f0b3a4c28(tile, component);
        int[] exponents = sizes[axis];
        return exponents[level < exponents.Length ? level : exponents.Length - 1];
    }

    /// <summary>The precinct width at a resolution level of a tile-component.</summary>
    public int __naf61f181a85f8c22a76530a6(int tile, int component, int level)
    {
        return 1 << Exponent(tile, component, level, 0);
    }

    /// <summary>The precinct height at a resolution level of a tile-component.</summary>
    public int __nad1d822ec11cd24d51a3bb75(int tile, int component, int level)
    {
        return 1 << Exponent(tile, component, level, 1);
    }
}
