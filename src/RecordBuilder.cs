using System;
using System.Text;

/// <summary>
/// One BIFF record as a growable little-endian byte buffer. A record built for writing starts with
/// its 2-byte type and 2-byte body length; a record read from a file holds the body only, and the
/// readers take offsets into it. The writers (aehp, aehq, alvz) append at the end.
/// </summary>
internal sealed class RecordBuilder
{
    private byte[] data;

    private int length;

    public RecordBuilder(int capacity)
    {
        data = new byte[capacity > 0 ? capacity : 16];
        length = 0;
    }

    /// <summary>
    /// The bytes written so far (or the body read).
    /// </summary>
    public uint aehq()
    {
        return (uint)length;
    }

    public byte[] ToArray()
    {
        byte[] result = new byte[length];
        Array.Copy(data, result, length);
        return result;
    }

    /// <summary>
    /// Empties the buffer so that it can be filled again.
    /// </summary>
    public void alwb()
    {
        length = 0;
    }

    private void Reserve(int count)
    {
        if (length + count > data.Length)
        {
            int size = Math.Max(data.Length * 2, length + count);
            Array.Resize(ref data, size);
        }
    }

    private void Put(uint value, int count)
    {
        Reserve(count);
        for (int i = 0; i < count; i++)
        {
            data[length++] = (byte)(value >> (8 * i));
        }
    }

    public void aehp(byte value)
    {
        Put(value, 1);
    }

    public void aehp(ushort value)
    {
        Put(value, 2);
    }

    public void aehp(int value)
    {
        Put((uint)value, 4);
    }

    public void aehp(double value)
    {
        byte[] bytes = BitConverter.GetBytes(value);
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(bytes);
        }
        Reserve(8);
        Array.Copy(bytes, 0, data, length, 8);
        length += 8;
    }

    /// <summary>
    /// The record header: the type and the body length, two bytes each.
    /// </summary>
    public void aehp(int type, int bodyLength)
    {
        Put((uint)type, 2);
        Put((uint)bodyLength, 2);
    }

    /// <summary>
    /// Writes the low 16 bits of value.
    /// </summary>
    public void aehq(int value)
    {
        Put((uint)value, 2);
    }

    public void aehq(uint value)
    {
        Put(value, 4);
    }

    /// <summary>
    /// Writes the characters as UTF-16LE, without a length.
    /// </summary>
    public void aehq(string text)
    {
        foreach (char c in text)
        {
            Put(c, 2);
        }
    }

    /// <summary>
    /// Writes the characters one byte each (the compressed form: the low byte of each UTF-16
    /// unit), without a length.
    /// </summary>
    public void alvz(string text)
    {
        foreach (char c in text)
        {
            Put((byte)c, 1);
        }
    }

    /// <summary>
    /// Overwrites two bytes at offset, as when a record's length field is patched once the body is
    /// known.
    /// </summary>
    public void alwl(ushort value, int offset)
    {
        data[offset] = (byte)value;
        data[offset + 1] = (byte)(value >> 8);
    }

    private void Check(long offset, long count)
    {
        if (offset < 0 || count < 0 || offset + count > length)
        {
            throw new IndexOutOfRangeException();
        }
    }

    public byte alwo(int offset)
    {
        Check(offset, 1);
        return data[offset];
    }

    public byte alwd(uint offset)
    {
        return alwo((int)offset);
    }

    public ushort alwn(int offset)
    {
        Check(offset, 2);
        return (ushort)(data[offset] | data[offset + 1] << 8);
    }

    public ushort alwc(uint offset)
    {
        return alwn((int)offset);
    }

    public uint alwf(uint offset)
    {
        Check(offset, 4);
        int i = (int)offset;
        return (uint)(data[i] | data[i + 1] << 8 | data[i + 2] << 16 | data[i + 3] << 24);
    }

    public double alwe(uint offset)
    {
        Check(offset, 8);
        byte[] bytes = new byte[8];
        Array.Copy(data, (int)offset, bytes, 0, 8);
        if (!BitConverter.IsLittleEndian)
        {
            Array.Reverse(bytes);
        }
        return BitConverter.ToDouble(bytes, 0);
    }

    /// <summary>
    /// Reads count one-byte characters.
    /// </summary>
    public string alwk(uint offset, uint count)
    {
        Check(offset, count);
        StringBuilder text = new StringBuilder((int)count);
        for (uint i = 0; i < count; i++)
        {
            text.Append((char)data[offset + i]);
        }
        return text.ToString();
    }

    /// <summary>
    /// Reads byteCount bytes of UTF-16LE text.
    /// </summary>
    public string aehr(uint offset, uint byteCount)
    {
        Check(offset, byteCount);
        return Encoding.Unicode.GetString(data, (int)offset, (int)(byteCount & ~1u));
    }

    /// <summary>
    /// Reads a string with its length at position and moves position past it. The length is one
    /// byte when shortLength is set, else two. With unicodeFlags (BIFF8) an option byte follows the
    /// length: bit 0 marks two-byte characters, bit 3 a run count and bit 2 an extension size,
    /// whose data after the characters is skipped too.
    /// </summary>
    public string aehq(ref int position, bool shortLength, bool unicodeFlags)
    {
        int count;
        if (shortLength)
        {
            count = alwo(position);
            position += 1;
        }
        else
        {
            count = alwn(position);
            position += 2;
        }
        if (!unicodeFlags)
        {
            string plain = alwk((uint)position, (uint)count);
            position += count;
            return plain;
        }
        byte options = alwo(position);
        position += 1;
        int runs = 0;
        uint extension = 0;
        if ((options & 8) != 0)
        {
            runs = alwn(position);
            position += 2;
        }
        if ((options & 4) != 0)
        {
            extension = alwf((uint)position);
            position += 4;
        }
        string text;
        if ((options & 1) != 0)
        {
            text = aehr((uint)position, (uint)(count * 2));
            position += count * 2;
        }
        else
        {
            text = alwk((uint)position, (uint)count);
            position += count;
        }
        position += runs * 4 + (int)extension;
        return text;
    }
}
