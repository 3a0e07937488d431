/// <summary>
/// The JPEG 2000 quantization type of each tile-component (ISO/IEC 15444-1 A.6.4): reversible
/// (no quantization, the 5-3 filter), derived (one step size scaled per subband) or expounded
/// (a step size per subband), held as the option's words.
/// </summary>
internal sealed class QuantizationTypeSpec : SlotSource
{
    public QuantizationTypeSpec(int tileCount, int componentCount, byte specType)
        : base(tileCount, componentCount, specType)
    {
    }

    /// <summary>The value of the derived type, which no option word of the source names.</summary>
    public const string Derived = "derived";

    /// <summary>Whether the tile-component is coded reversibly.</summary>
    public bool IsReversible(int tile, int component)
    {
        return StringTable.GetString2(1267912319).Equals(__nbd73bbb574f5140f0b3a4c28(tile, component));
    }

    /// <summary>Whether the tile-component's step sizes derive from the LL band's one.</summary>
    public bool IsDerived(int tile, int component)
    {
        return Derived.Equals(__nbd73bbb574f5140f0b3a4c28(tile, component));
    }
}
