using System;

/// <summary>
/// Arithmetic helpers of the HTML converter's sizes.
/// </summary>
internal static class MathUtil2
{
    /// <summary>percent of whole: aato(50, 300) is 150.</summary>
    internal static float aato(float percent, int whole)
    {
        return percent * whole / 100f;
    }

    /// <summary>The value rounded to a whole number (halves away from zero).</summary>
    internal static float aato(float value)
    {
        return (float)Math.Round(value, MidpointRounding.AwayFromZero);
    }
}
