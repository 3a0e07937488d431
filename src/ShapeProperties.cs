using System;
using System.Collections.Generic;

/// <summary>
/// A shape's property table ([MS-ODRAW] OfficeArtFOPT, and the tertiary table OfficeArtTertiaryFOPT):
/// property ids (14 bits, with the flags 0x4000 "a picture's index" and 0x8000 "complex") and
/// their 32-bit values; a complex property's value is the length of its data, which follows the
/// table. The header's instance holds the number of properties.
/// </summary>
internal sealed class ShapeProperties
{
    private readonly SortedDictionary<int, uint> values = new SortedDictionary<int, uint>();

    private readonly Dictionary<int, int> flags = new Dictionary<int, int>();

    private readonly Dictionary<int, byte[]> complex = new Dictionary<int, byte[]>();

    /// <summary>Reads the table of a record whose header is reader.</summary>
    public void msy(RecordReader2 reader, RecordBuilder data)
    {
        int count = reader.zbu();
        int position = 0;
        List<int> withData = new List<int>();
        for (int i = 0; i < count && position + 6 <= data.aehq(); i++)
        {
            int opid = data.alwn(position);
            uint value = data.alwf((uint)(position + 2));
            position += 6;
            int id = opid & 0x3FFF;
            values[id] = value;
            flags[id] = opid & 0xC000;
            if ((opid & 0x8000) != 0)
            {
                withData.Add(id);
            }
        }
        foreach (int id in withData)
        {
            int length = (int)Math.Min(values[id], Math.Max(0, data.aehq() - position));
            byte[] bytes = new byte[length];
            for (int i = 0; i < length; i++)
            {
                bytes[i] = data.alwo(position + i);
            }
            complex[id] = bytes;
            position += length;
        }
    }

    public bool HasProperty(ushort id)
    {
        return values.ContainsKey(id);
    }

    /// <summary>The value of property id, or 0 when the table does not hold it.</summary>
    public uint GetProperty(ushort id)
    {
        uint value;
        return values.TryGetValue(id, out value) ? value : 0u;
    }

    public void SetProperty(ushort id, uint value)
    {
        SetProperty(id, value, false);
    }

    /// <summary>Sets a property; picture marks a value that is a picture's index (fBid).</summary>
    public void SetProperty(ushort id, uint value, bool picture)
    {
        values[id] = value;
        flags[id] = picture ? 0x4000 : 0;
        complex.Remove(id);
    }

    public void RemoveProperty(ushort id)
    {
        values.Remove(id);
        flags.Remove(id);
        complex.Remove(id);
    }

    public int Count
    {
        get { return values.Count; }
    }

    /// <summary>The size of the record the table writes (header included), 0 for an empty table.</summary>
    public int GetSize()
    {
        if (values.Count == 0)
        {
            return 0;
        }
        int size = RecordReader2.Size + values.Count * 6;
        foreach (byte[] bytes in complex.Values)
        {
            size += bytes.Length;
        }
        return size;
    }

    /// <summary>Writes the table as a record of type (nothing for an empty table), ids in order.</summary>
    public void Write(RecordBuilder builder, int type)
    {
        int size = GetSize();
        if (size == 0)
        {
            return;
        }
        RecordReader2.zbt(builder, 3, values.Count, type, (uint)(size - RecordReader2.Size));
        foreach (KeyValuePair<int, uint> property in values)
        {
            int flag;
            flags.TryGetValue(property.Key, out flag);
            builder.aehq(property.Key | flag);
            builder.aehq(property.Value);
        }
        foreach (KeyValuePair<int, uint> property in values)
        {
            byte[] bytes;
            if (complex.TryGetValue(property.Key, out bytes))
            {
                foreach (byte b in bytes)
                {
                    builder.aehp(b);
                }
            }
        }
    }

    public void CopyTo(ShapeProperties other)
    {
        foreach (KeyValuePair<int, uint> property in values)
        {
            other.values[property.Key] = property.Value;
        }
        foreach (KeyValuePair<int, int> flag in flags)
        {
            other.flags[flag.Key] = flag.Value;
        }
        foreach (KeyValuePair<int, byte[]> data in complex)
        {
            other.complex[data.Key] = (byte[])data.Value.Clone();
        }
    }
}
