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

    /// <summary>
    /// Adds a copy of record, so that a caller may clear its builder and fill it again for the next
    /// record.
    /// </summary>
    public void ahmm(RecordBuilder record)
    {
        RecordBuilder copy = new RecordBuilder((int)record.aehq());
        foreach (byte b in record.ToArray())
        {
            copy.aehp(b);
        }
        records.Add(copy);
    }

    /// <summary>
    /// The length bytes at offset of the records' bodies taken one after another (a body that its
    /// continuations carry on).
    /// </summary>
    public void Fetch(uint offset, uint length, out RecordBuilder result)
    {
        result = new RecordBuilder((int)length);
        long skip = offset;
        foreach (RecordBuilder record in records)
        {
            byte[] bytes = record.ToArray();
            if (skip >= bytes.Length)
            {
                skip -= bytes.Length;
                continue;
            }
            for (long i = skip; i < bytes.Length && result.aehq() < length; i++)
            {
                result.aehp(bytes[i]);
            }
            skip = 0;
            if (result.aehq() >= length)
            {
                break;
            }
        }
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
