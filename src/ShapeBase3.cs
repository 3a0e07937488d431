/// <summary>
/// The JPEG 2000 component transform of each tile (ISO/IEC 15444-1 Annex G): none, the
/// reversible one (RCT) or the irreversible one (ICT).
/// </summary>
internal class ShapeBase3 : SlotSource
{
    public ShapeBase3(int tileCount, int componentCount, byte specType)
        : base(tileCount, componentCount, specType)
    {
    }
}
