/// <summary>
/// The client's handle of the file an ArchiveReader reads: the stream and whether closing the
/// reader closes it.
/// </summary>
internal sealed class CacheEntry
{
    internal System.IO.Stream Stream;
    internal bool OwnsStream;
}
