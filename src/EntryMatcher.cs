/// <summary>
/// Checks one named entry of a storage (a nested storage or a stream). Resolve and Finish return
/// 1 on success and another value (-1: missing) on failure.
/// </summary>
internal abstract class EntryMatcher
{
    protected readonly string Name;

    protected EntryMatcher(string name)
    {
        Name = name;
    }

    public abstract int Resolve(StorageNode parent);

    public abstract int Finish(StorageNode parent);
}
