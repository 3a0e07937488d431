using System;

/// <summary>
/// A lookup table of an ICC curve with values from 0 to 1 (Data): for a one-entry curve the
/// gamma function, else the sampled curve resampled to the table size by linear interpolation.
/// </summary>
internal sealed class GammaCurve : Raster
{
    internal readonly float[] Data;

    private GammaCurve(SourceStream2 curve, int count)
        : base(curve, count)
    {
        Data = new float[count];
        if (curve.vcj == 1)
        {
            double gamma = SourceStream2.GammaToDouble(curve.ajft(0));
            for (int i = 0; i < count; i++)
            {
                Data[i] = (float)Math.Pow((double)i / (count - 1), gamma);
            }
            return;
        }
        double step = (curve.vcj - 1.0) / (count - 1.0);
        for (int i = 0; i < count; i++)
        {
            double position = i * step;
            int lower = (int)Math.Floor(position);
            int upper = (int)Math.Ceiling(position);
            double value = SourceStream2.rjx(curve.ajft(lower));
            if (upper != lower)
            {
                value += (SourceStream2.rjx(curve.ajft(upper)) - value) * (position - lower);
            }
            Data[i] = (float)value;
        }
    }

    public static GammaCurve Create(SourceStream2 curve, int count)
    {
        return new GammaCurve(curve, count);
    }

    public override string ToString()
    {
        return "[GammaCurve entries= " + Count + "]";
    }
}
