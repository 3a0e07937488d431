/// <summary>
/// A storage of a compound file: named entries, each a nested storage (flag 1) or a stream
/// (flag 2).
/// </summary>
internal abstract class StorageNode
{
    /// <summary>The nested storage of that name, or null.</summary>
    public abstract StorageNode FindStorage(string name);

    /// <summary>The entries this storage holds.</summary>
    public abstract FileEntry[] GetEntries();

    /// <summary>Opens the nested storage of that name for its entries, or null.</summary>
    public abstract StorageNode OpenStorage(string name);

    public abstract void Close();
}
