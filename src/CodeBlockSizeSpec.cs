/// <summary>
/// The nominal code-block size of each JPEG 2000 tile-component (ISO/IEC 15444-1 A.6.1, B.7),
/// held as int[] { width, height }.
/// </summary>
internal sealed class CodeBlockSizeSpec : SlotSource
{
    public CodeBlockSizeSpec(int tileCount, int componentCount, byte specType)
        : base(tileCount, componentCount, specType)
    {
    }

    /// <summary>The value that kind (SpecDef … SpecTileComp) names for a tile-component.</summary>
    private int[] Size(byte kind, int tile, int component)
    {
        switch (kind)
        {
            case SpecDef:
                return (int[])__nbd73bbb574f5140f0b3a4c28();
            case SpecCompDef:
                return (int[])__nbd73bbb574f5140f0b3a4c28(component);
            case SpecTileDef:
                return (int[])__n53d36e870937ed7c116eaf18(tile);
            default:
                return (int[])__nbd73bbb574f5140f0b3a4c28(tile, component);
        }
    }

    /// <summary>The code-block width.</summary>
    public int __nac0a5ea0ebb8d36cd23c89f4(byte kind, int tile, int component)
    {
        return Size(kind, tile, component)[0];
    }

    /// <summary>The code-block height.</summary>
    public int __n110985fbc5b396c0f2e60f1d(byte kind, int tile, int component)
    {
        return Size(kind, tile, component)[1];
    }
}
