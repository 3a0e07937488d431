using System.Collections;
using System.IO;

/// <summary>
/// An ordered group of BIFF records: the records a part writes, in the order they go to the
/// stream, or a record followed by its continuations as they were read.
/// </summary>
internal sealed class RecordWriter
{
    private readonly ArrayList records = new ArrayList();

    /// <summary>
    /// A new record with room for capacity bytes. It joins the group only through ahmm, so a
    /// caller may drop it.
    /// </summary>
    public RecordBuilder hrl(long capacity)
    {
        return new RecordBuilder((int)capacity);
    }

    /// <summary>
    /// Appends every record of other, in order.
    /// </summary>
    public void hrl(RecordWriter other)
    {
        if (other != null)
        {
            records.AddRange(other.records);
        }
    }

    public void ahmm(RecordBuilder record)
    {
        records.Add(record);
    }

    public int hrm()
    {
        return records.Count;
    }

    public RecordBuilder this[int index]
    {
        get { return (RecordBuilder)records[index]; }
    }

    public void WriteTo(Stream stream)
    {
        foreach (RecordBuilder record in records)
        {
            byte[] bytes = record.ToArray();
            stream.Write(bytes, 0, bytes.Length);
        }
    }
}
