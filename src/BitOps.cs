/// <summary>
/// Bit helpers of the ported compression code.
/// </summary>
internal static class BitOps
{
    /// <summary>
    /// Shifts right without carrying the sign bit in (an unsigned shift), so -1 shifted by 28
    /// gives 15.
    /// </summary>
    public static int admk(int number, int bits)
    {
        return (int)((uint)number >> bits);
    }
}
