/// <summary>
/// One drawing's entry in the drawing group's table ([MS-ODRAW] OfficeArtIDCL): the drawing's id
/// and how many of the 1024 shape ids of its block are used.
/// </summary>
internal sealed class PartItem
{
    private uint drawing;

    private uint used;

    public PartItem(int drawing)
    {
        this.drawing = (uint)drawing;
    }

    /// <summary>The drawing's id.</summary>
    public uint adgf()
    {
        return drawing;
    }

    /// <summary>Sets how many shape ids of the block are used.</summary>
    public void adgf(uint count)
    {
        used = count;
    }

    /// <summary>How many shape ids of the block are used.</summary>
    public uint adgg()
    {
        return used;
    }

    /// <summary>Writes the entry (8 bytes).</summary>
    public void Apply(RecordBuilder builder)
    {
        builder.aehq(drawing);
        builder.aehq(used);
    }

    /// <summary>Reads the entry at offset.</summary>
    public void Apply(RecordBuilder record, uint offset)
    {
        drawing = record.alwf(offset);
        used = record.alwf(offset + 4);
    }
}
