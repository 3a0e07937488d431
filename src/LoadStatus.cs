/// <summary>
/// The state of a picture the HTML converter loads: not tried yet, loaded, or failed (a failed
/// address is not tried again).
/// </summary>
internal enum LoadStatus
{
    next = 0,
    Loaded,
    Failed
}
