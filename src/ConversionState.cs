/// <summary>
/// Where a queued file stands: not yet converted, being converted, converted, or failed.
/// </summary>
public enum ConversionState
{
    Empty = 0,
    Converting = 1,
    Ready = 2,
    Error = 3,
}
