/// <summary>
/// The values of the current TIFF directory that the codecs read.
/// </summary>
internal sealed class EntryMetadata
{
    /// <summary>Image width in pixels.</summary>
    internal int ImageWidth;
}
