/// <summary>
/// The coordinate space a group gives its shapes ([MS-ODRAW] OfficeArtFSPGR): left, top, right,
/// bottom.
/// </summary>
internal sealed class GroupRect
{
    internal const int Type = 0xF009;

    private int left, top, right, bottom;

    /// <summary>Reads the record's body.</summary>
    public void msy(RecordReader2 reader, RecordBuilder data)
    {
        left = (int)data.alwf(0);
        top = (int)data.alwf(4);
        right = (int)data.alwf(8);
        bottom = (int)data.alwf(12);
    }

    public void Write(RecordBuilder builder)
    {
        RecordReader2.zbt(builder, 1, 0, Type, 16);
        builder.aehp(left);
        builder.aehp(top);
        builder.aehp(right);
        builder.aehp(bottom);
    }
}
