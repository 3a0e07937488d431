/// <summary>
/// Holds a MacroblockState, a StoredValue and a string label set by the constructor; the fields
/// stay writable afterward.
/// </summary>
internal sealed class ResourceEntry
{
    internal MacroblockState Owner;
    internal StoredValue Target;
    internal string Label;

    public ResourceEntry(MacroblockState metaData, StoredValue algorithm, string digestOID)
    {
        this.Owner = metaData;
        this.Target = algorithm;
        this.Label = digestOID;
    }
}
