/// <summary>
/// The parts of an input ICC profile that the sRGB transforms use: its kind (Count(): 0 for a
/// monochrome profile, 1 for a three-component matrix profile) and its tone curves (one for
/// grey, else red, green and blue).
/// </summary>
internal sealed class GammaSource
{
    private readonly int kind;

    internal readonly SourceStream2[] Curves;

    public GammaSource(int kind, SourceStream2[] curves)
    {
        this.kind = kind;
        Curves = curves;
    }

    public int Count()
    {
        return kind;
    }
}
