/// <summary>
/// Matches a stream entry of a storage by its name and size.
/// </summary>
internal sealed class StreamMatcher : EntryMatcher
{
    private readonly uint size;

    public StreamMatcher(string name, uint size)
        : base(name)
    {
        this.size = size;
    }

    /// <summary>
    /// 1 where the parent holds a stream of this name and size, else -1.
    /// </summary>
    public override int Resolve(StorageNode parent)
    {
        FileEntry[] entries = parent.GetEntries();
        if (entries != null)
        {
            foreach (FileEntry entry in entries)
            {
                if (entry.GetFlags() == 2 && entry.GetName() == Name)
                {
                    return entry.GetSize() == size ? 1 : -1;
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// A stream holds nothing further to visit.
    /// </summary>
    public override int Finish(StorageNode parent)
    {
        return 1;
    }
}
