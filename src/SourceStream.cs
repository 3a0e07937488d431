/// <summary>
/// The TIFF compression schemes that the fax codec (InflateStream) serves.
/// </summary>
internal enum SourceStream
{
    CCITTRLE = 2,
    CCITTFAX3 = 3,
    CCITTFAX4 = 4,
    CCITTRLEW = 32771
}
