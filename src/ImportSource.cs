/// <summary>
/// Two byte values: xlA1 stored as 1, xlR1C1 as 0.
/// </summary>
internal enum ImportSource : byte
{
    xlA1 = 1,
    xlR1C1 = 0,
}
