/// <summary>
/// Stored as a byte; xlContext is the zero value and so the default.
/// </summary>
internal enum ReadingOrder : byte
{
    xlContext = 0,
    xlLTR = 1,
    xlRTL = 2,
}
