/// <summary>
/// The JPEG zig-zag scan order and rounding helpers.
/// </summary>
internal static class ScanOrder
{
    /// <summary>
    /// The natural-order index of each zig-zag position; 16 extra entries of 63 let a corrupt
    /// end of scan index past 63 safely.
    /// </summary>
    internal static readonly int[] qxt =
    {
        0, 1, 8, 16, 9, 2, 3, 10, 17, 24, 32, 25, 18, 11, 4, 5,
        12, 19, 26, 33, 40, 48, 41, 34, 27, 20, 13, 6, 7, 14, 21, 28,
        35, 42, 49, 56, 57, 50, 43, 36, 29, 22, 15, 23, 30, 37, 44, 51,
        58, 59, 52, 45, 38, 31, 39, 46, 53, 60, 61, 54, 47, 55, 62, 63,
        63, 63, 63, 63, 63, 63, 63, 63, 63, 63, 63, 63, 63, 63, 63, 63
    };

    /// <summary>value rounded up to a multiple of step: 10 and 4 give 12.</summary>
    internal static int qxx(int value, int step)
    {
        return (value + step - 1) / step * step;
    }
}
