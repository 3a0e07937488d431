/// <summary>
/// A lookup table of Count entries, made from an ICC curve (curve; null for a table filled by the
/// caller).
/// </summary>
internal abstract class Raster
{
    protected static readonly string NewLine = System.Environment.NewLine;

    protected internal readonly SourceStream2 curve;

    protected internal readonly int Count;

    protected internal Raster(SourceStream2 curve, int count)
    {
        this.curve = curve;
        Count = count;
    }
}
