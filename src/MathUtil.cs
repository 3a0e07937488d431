using System;

/// <summary>
/// Colour arithmetic of shape fills.
/// </summary>
internal static class MathUtil
{
    /// <summary>
    /// The colour with its red, green and blue scaled by factor (below 1 darker, above 1 lighter),
    /// each kept within 0..255; the alpha stays.
    /// </summary>
    public static Color2 Shade(Color2 color, double factor)
    {
        if (color.IsEmpty() || color.IsAuto())
        {
            return color;
        }
        return new Color2(color.GetAlpha(), Scale(color.GetRed(), factor), Scale(color.GetGreen(), factor), Scale(color.GetBlue(), factor));
    }

    private static int Scale(int channel, double factor)
    {
        return (int)Math.Max(0d, Math.Min(255d, Math.Round(channel * factor)));
    }
}
