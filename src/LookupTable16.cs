/// <summary>
/// A lookup table of 16-bit outputs (xih), each at most maximum.
/// </summary>
internal abstract class LookupTable16 : Raster
{
    protected internal readonly short[] xih;

    protected internal readonly int maximum;

    protected internal LookupTable16(SourceStream2 curve, int count, int maximum)
        : base(curve, count)
    {
        xih = new short[count];
        this.maximum = maximum;
    }
}
