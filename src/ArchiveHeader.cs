/// <summary>
/// The header of a TIFF file: byte-order mark, version (42) and the first directory's offset.
/// </summary>
internal sealed class ArchiveHeader
{
    internal short Magic;
    internal short Version;
    internal uint DirectoryOffset;
}
