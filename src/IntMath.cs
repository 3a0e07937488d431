using System;

/// <summary>Integer arithmetic of the JPEG 2000 coder.</summary>
internal static class IntMath
{
    /// <summary>The base-2 logarithm of a positive number, rounded down.</summary>
    public static int aeuf(int value)
    {
        if (value <= 0)
        {
            throw new ArgumentException();
        }
        int log = -1;
        while (value > 0)
        {
            value >>= 1;
            log++;
        }
        return log;
    }
}
