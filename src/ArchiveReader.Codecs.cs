using System;

public sealed partial class ArchiveReader
{
    /// <summary>Called with each new reader so that an extension can add its fields.</summary>
    internal delegate void SharedHandlerType(ArchiveReader reader);

    /// <summary>
    /// Fills one decoded row: the runs from start to end (alternately white and black, white
    /// first) cover width pixels, written as bits (black = 1) into buffer at offset.
    /// </summary>
    internal delegate void CompressionLevel(byte[] buffer, int offset, int[] runs, int start, int end, int width);

    /// <summary>What is done to decoded data before it is handed out.</summary>
    internal enum ReadMode
    {
        None = 0,
        SwapBytes16,
        SwapBytes32,
        SwapBytes64
    }

    /// <summary>Data a client keeps with the reader, under a name.</summary>
    internal sealed class StreamReader2
    {
        internal StreamReader2 Next;
        internal object Data;
        internal string Name;
    }

    /// <summary>A codec registered by a client, in a list.</summary>
    internal sealed class StreamWriter2
    {
        internal StreamWriter2 Next;
        internal StreamBase Codec;
    }

    /// <summary>The position of the next raw (compressed) byte in Buffer.</summary>
    internal int RawPosition
    {
        get { return Position; }
        set { Position = value; }
    }

    /// <summary>Where the raw bytes in Buffer end.</summary>
    internal int RawEnd
    {
        get { return BufferOffset + BufferLength; }
    }

    /// <summary>
    /// Makes the built-in codecs: the fax codec for each CCITT scheme it serves.
    /// </summary>
    private void Reset()
    {
        streams = new StreamBase[]
        {
            new InflateStream(this, SourceStream.CCITTRLE, "CCITT RLE"),
            new InflateStream(this, SourceStream.CCITTRLEW, "CCITT RLE/W"),
            new InflateStream(this, SourceStream.CCITTFAX4, "CCITT Group 4")
        };
        Table = null;
    }

    /// <summary>
    /// Sets a field through the current field handlers; false where no handler knows the tag.
    /// </summary>
    internal bool SetValue(FaxConstants tag, object[] value)
    {
        BitReader2 handlers = Options ?? bitReader;
        return handlers.SetField(this, tag, value);
    }

    /// <summary>Adds the first count field descriptions of info to the known fields.</summary>
    internal void RegisterFields(Segment[] info, int count)
    {
        int known = segments == null ? 0 : segments.Length;
        Segment[] merged = new Segment[known + count];
        if (known > 0)
        {
            Array.Copy(segments, merged, known);
        }
        Array.Copy(info, 0, merged, known, count);
        segments = merged;
    }

    internal static void Warn(string module, string message)
    {
        if (bufferPool != null)
        {
            bufferPool.WarningHandler(module, message);
        }
    }

    public void Dispose()
    {
        if (disposed)
        {
            return;
        }
        disposed = true;
        if (baseStream != null)
        {
            baseStream.Dispose();
            baseStream = null;
        }
    }
}
