/// <summary>
/// One rule of a conditional format (the CF record that follows a CONDFMT record: the condition,
/// its formulas and the format to apply), kept as read so that it is written back unchanged.
/// </summary>
internal sealed class BlockInfo
{
    public const int RecordType = 0x01B1;

    private byte[] body;

    /// <summary>Reads the rule from the one record of group; returns 1 where it was read.</summary>
    public int slp(RecordWriter group, WriteContext context)
    {
        if (group.hrm() != 1)
        {
            return 0;
        }
        body = group[0].ToArray();
        return 1;
    }

    /// <summary>Writes the rule as a CF record; returns the bytes written, or -1 where there is none.</summary>
    public int slp(BiffVersion version, RecordWriter output, WriteContext context, int position)
    {
        if (body == null)
        {
            return -1;
        }
        RecordBuilder record = new RecordBuilder(4 + body.Length);
        record.aehp(RecordType, body.Length);
        foreach (byte b in body)
        {
            record.aehp(b);
        }
        output.ahmm(record);
        return 4 + body.Length;
    }
}
