/// <summary>
/// The field handlers of an ArchiveReader: SetField stores a field's value and says whether the
/// tag was known. A codec installs its own handlers for its tags, in front of those it found.
/// </summary>
internal class BitReader2
{
    /// <summary>
    /// The base knows no tag: it stores nothing and returns false.
    /// </summary>
    public virtual bool SetField(ArchiveReader reader, FaxConstants tag, object[] value)
    {
        return false;
    }
}
