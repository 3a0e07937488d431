/// <summary>
/// A record of a workbook's drawing group that knows its size, writes itself and reads itself
/// from the group's records ([MS-ODRAW] records of the OfficeArtDggContainer). msx is the header
/// it was read under.
/// </summary>
internal abstract class DrawingGroupRecord
{
    internal RecordReader2 msx;

    /// <summary>The bytes the record writes, header included; 0 when it writes nothing.</summary>
    public abstract int __ncde6289b8bb4943e94595a36();

    /// <summary>Writes the record; returns 1.</summary>
    internal abstract int __ncde6289b8bb4943e94595a36(RecordBuilder builder);

    /// <summary>Reads the record's body of length bytes at offset of the group's records.</summary>
    internal abstract int __ncde6289b8bb4943e94595a36(RecordReader2 header, RecordWriter writer, uint offset, uint length);

    /// <summary>The bytes the record writes.</summary>
    public int msz()
    {
        return __ncde6289b8bb4943e94595a36();
    }
}
