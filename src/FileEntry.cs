/// <summary>
/// Holds a name, size and flags as given. GetSize casts the stored long to uint, so in the default
/// unchecked context its upper bits are dropped.
/// </summary>
internal sealed class FileEntry
{
	private string name;
	private long size;
	private int flags;

	public FileEntry(string name, long size, int flags)
	{
		this.name = name;
		this.size = size;
		this.flags = flags;
	}

	public string GetName()
	{
		return name;
	}

	public uint GetSize()
	{
		return (uint)size;
	}

	public int GetFlags()
	{
		return flags;
	}
}
