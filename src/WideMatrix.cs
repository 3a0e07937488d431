using System;

/// <summary>
/// The table of a sampled ICC curve, resampled to count entries by linear interpolation and
/// scaled to maximum.
/// </summary>
internal sealed class WideMatrix : Matrix
{
    public WideMatrix(SourceStream2 curve, int count, int maximum)
        : base(curve, count, maximum)
    {
        double step = (curve.vcj - 1.0) / (count - 1.0);
        for (int i = 0; i < count; i++)
        {
            double position = i * step;
            int lower = (int)Math.Floor(position);
            int upper = (int)Math.Ceiling(position);
            double value = SourceStream2.rjx(curve.ajft(lower));
            if (upper != lower)
            {
                double high = SourceStream2.rjx(curve.ajft(upper));
                value += (high - value) * (position - lower);
            }
            Values[i] = (int)Math.Floor(value * maximum + 0.5);
        }
    }
}
