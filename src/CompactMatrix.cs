using System;

/// <summary>
/// The table of a gamma curve (a one-entry ICC curve): entry i is (i / (count - 1)) ^ gamma,
/// scaled to maximum.
/// </summary>
internal sealed class CompactMatrix : Matrix
{
    public CompactMatrix(SourceStream2 curve, int count, int maximum)
        : base(curve, count, maximum)
    {
        double gamma = SourceStream2.GammaToDouble(curve.ajft(0));
        for (int i = 0; i < count; i++)
        {
            Values[i] = (int)Math.Floor(Math.Pow((double)i / (count - 1), gamma) * maximum + 0.5);
        }
    }
}
