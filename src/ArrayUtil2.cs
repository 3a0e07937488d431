using System;

/// <summary>The bit depths of a JPEG 2000 component transform.</summary>
internal static class ArrayUtil2
{
    /// <summary>
    /// The bit depths of the components after a component transform (0 none, 1 the reversible
    /// RCT, 2 the irreversible ICT) given their depths before it, written to result (a new array
    /// where null). The first three components are transformed; the others keep their depths.
    /// </summary>
    public static int[] sbq(int[] depths, int transform, int[] result)
    {
        if (depths.Length < 3 && transform != 0)
        {
            throw new ArgumentException();
        }
        if (result == null)
        {
            result = new int[depths.Length];
        }
        Array.Copy(depths, result, depths.Length);
        switch (transform)
        {
            case 1:
                result[0] = IntMath.aeuf((1 << depths[0]) + (2 << depths[1]) + (1 << depths[2]) - 1) - 2 + 1;
                result[1] = IntMath.aeuf((1 << depths[2]) + (1 << depths[1]) - 1) + 1;
                result[2] = IntMath.aeuf((1 << depths[0]) + (1 << depths[1]) - 1) + 1;
                break;
            case 2:
                result[0] = IntMath.aeuf((int)Math.Floor((1 << depths[0]) * 0.299072 + (1 << depths[1]) * 0.586914 + (1 << depths[2]) * 0.114014) - 1) + 1;
                result[1] = IntMath.aeuf((int)Math.Floor((1 << depths[0]) * 0.168701 + (1 << depths[1]) * 0.331299 + (1 << depths[2]) * 0.5) - 1) + 1;
                result[2] = IntMath.aeuf((int)Math.Floor((1 << depths[0]) * 0.5 + (1 << depths[1]) * 0.418701 + (1 << depths[2]) * 0.081299) - 1) + 1;
                break;
        }
        return result;
    }
}
