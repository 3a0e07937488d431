using System.IO;

/// <summary>
/// Reads ASN.1 objects from a stream one at a time, without reading a constructed object whole:
/// a SEQUENCE comes as a SequenceParser, a SET as a ShapeFactoryAdapter and a tagged object as a
/// StreamWrapper, each reading its elements from this stream when asked; a primitive object
/// comes as read. Both definite and indefinite (BER) lengths are read.
/// </summary>
internal sealed class SourceReader
{
    private readonly Stream input;

    /// <summary>Whether this reads the contents of an indefinite-length encoding (up to its end-of-contents).</summary>
    private readonly bool indefinite;

    public SourceReader(Stream input)
        : this(input, false)
    {
    }

    public SourceReader(byte[] data)
        : this(new MemoryStream(data, false), false)
    {
    }

    private SourceReader(Stream input, bool indefinite)
    {
        this.input = input;
        this.indefinite = indefinite;
    }

    /// <summary>The next object, or null at the end of the contents.</summary>
    public IStreamProvider __n6776d609ad09e1c65cc6f2d5()
    {
        int tag = input.ReadByte();
        if (tag < 0)
        {
            return null;
        }
        if (tag == 0)
        {
            if (input.ReadByte() != 0)
            {
                throw new IOException();
            }
            return null;
        }
        int tagNo = tag & 0x1F;
        if (tagNo == 0x1F)
        {
            tagNo = 0;
            int b;
            do
            {
                b = ReadByteChecked();
                tagNo = (tagNo << 7) | (b & 0x7F);
            }
            while ((b & 0x80) != 0);
        }
        bool constructed = (tag & 0x20) != 0;
        int length = ReadLength();
        byte[] contents = null;
        SourceReader inner;
        if (length < 0)
        {
            if (!constructed)
            {
                throw new IOException();
            }
            inner = new SourceReader(input, true);
        }
        else
        {
            contents = ReadFully(input, length);
            inner = new SourceReader(new MemoryStream(contents, false), false);
        }
        if ((tag & 0xC0) != 0)
        {
            return new StreamWrapper(constructed, tagNo, inner);
        }
        if (constructed)
        {
            return inner.OpenStream(true, tagNo);
        }
        MemoryStream encoding = new MemoryStream();
        encoding.WriteByte((byte)tag);
        WriteLength(encoding, contents.Length);
        encoding.Write(contents, 0, contents.Length);
        return new BlobStream(encoding.ToArray()).pav();
    }

    /// <summary>
    /// The rest of these contents read as an object of the universal type tag whose own tag an
    /// implicit tag replaced: a SEQUENCE, a SET or an OCTET STRING.
    /// </summary>
    public IStreamProvider OpenStream(bool constructed, int tag)
    {
        if (constructed)
        {
            switch (tag)
            {
                case 16:
                    return new SequenceParser(this, indefinite);
                case 17:
                    return new ShapeFactoryAdapter(this);
                case 4:
                    MemoryStream octets = new MemoryStream();
                    foreach (Expression segment in iym())
                    {
                        byte[] bytes = ByteSource.GetInstance(segment).GetOctets();
                        octets.Write(bytes, 0, bytes.Length);
                    }
                    return new CellRefHandle(octets.ToArray());
            }
        }
        else if (tag == 4 && !indefinite)
        {
            return new CellRefHandle(ReadToEnd());
        }
        throw new IOException();
    }

    /// <summary>The rest of these contents as the tagged object whose contents they are.</summary>
    public Node2 ReadData(bool constructed, int tag)
    {
        if (!constructed)
        {
            return new Descriptor(false, tag, new CellRefHandle(ReadToEnd()));
        }
        NodeCollection2 items = iym();
        if (items.GetCount() == 1)
        {
            return new Descriptor(true, tag, items[0]);
        }
        return new Descriptor(false, tag, indefinite ? new SyntaxGroup(items) : new NodeWrapper(items));
    }

    /// <summary>The objects left in these contents.</summary>
    public NodeCollection2 iym()
    {
        NodeCollection2 items = new NodeCollection2();
        IStreamProvider item;
        while ((item = __n6776d609ad09e1c65cc6f2d5()) != null)
        {
            items.Add(item.GetStreamSource());
        }
        return items;
    }

    private byte[] ReadToEnd()
    {
        MemoryStream rest = new MemoryStream();
        input.CopyTo(rest);
        return rest.ToArray();
    }

    private int ReadByteChecked()
    {
        int b = input.ReadByte();
        if (b < 0)
        {
            throw new EndOfStreamException();
        }
        return b;
    }

    /// <summary>The length that follows, or -1 for an indefinite length.</summary>
    private int ReadLength()
    {
        int length = ReadByteChecked();
        if (length == 0x80)
        {
            return -1;
        }
        if (length > 0x80)
        {
            int count = length & 0x7F;
            if (count > 4)
            {
                throw new IOException();
            }
            length = 0;
            for (int i = 0; i < count; i++)
            {
                length = (length << 8) | ReadByteChecked();
            }
            if (length < 0)
            {
                throw new IOException();
            }
        }
        return length;
    }

    private static void WriteLength(Stream output, int length)
    {
        if (length < 0x80)
        {
            output.WriteByte((byte)length);
            return;
        }
        int count = 0;
        for (int rest = length; rest > 0; rest >>= 8)
        {
            count++;
        }
        output.WriteByte((byte)(0x80 | count));
        for (int shift = (count - 1) * 8; shift >= 0; shift -= 8)
        {
            output.WriteByte((byte)(length >> shift));
        }
    }

    private static byte[] ReadFully(Stream input, int length)
    {
        byte[] data = new byte[length];
        int done = 0;
        while (done < length)
        {
            int read = input.Read(data, done, length - done);
            if (read <= 0)
            {
                throw new EndOfStreamException();
            }
            done += read;
        }
        return data;
    }
}

/// <summary>An ASN.1 SEQUENCE read element by element from a SourceReader.</summary>
internal sealed class SequenceParser : IChildProvider
{
    private readonly SourceReader reader;
    private readonly bool indefinite;

    internal SequenceParser(SourceReader reader, bool indefinite)
    {
        this.reader = reader;
        this.indefinite = indefinite;
    }

    /// <summary>The next element, or null after the last.</summary>
    public IStreamProvider GetChild()
    {
        return reader.__n6776d609ad09e1c65cc6f2d5();
    }

    /// <summary>The sequence with the elements not yet read.</summary>
    public Node2 GetStreamSource()
    {
        NodeCollection2 items = reader.iym();
        return indefinite ? new SyntaxGroup(items) : new NodeWrapper(items);
    }
}
