/*
 * Declares the reader's per-instance state and a private constructor that sets defaults, runs
 * Reset, creates a bit reader, and creates the static buffer pool on first use.
 */
using System;

public sealed partial class ArchiveReader : IDisposable
{
    /// <summary>
    /// Static, so one pool is shared by every ArchiveReader; the constructor creates it the first
    /// time it finds the field null.
    /// </summary>
    private static SharedBufferPool bufferPool;
    private static ArchiveReader.SharedHandlerType handlerType;
    internal string EntryName;
    internal int EntryIndex;
    internal ArchiveHeader Header;
    internal uint Checksum;
    internal EntryMetadata Metadata;
    internal int Offset;
    internal int Length;
    internal int BlockSize;
    internal int BlockCount;
    internal StreamBase Table;
    internal int Flags;
    internal byte[] Buffer;
    internal int BufferOffset;
    internal int BufferLength;
    internal int Position;
    internal object State;
    internal ArchiveReader.ReadMode Mode;
    internal BitReader2 Options;
    private uint runningChecksum;
    private uint[] checksumTable;
    private int bitCount;
    private short lastSymbol;
    private StreamDecoder decoder;
    private int[] lengths;
    private uint[] codes;
    private short symbolCount;
    private uint bitBuffer;
    private uint bitMask;
    private short tableBits;
    private uint storedChecksum;
    private int bytesRemaining;
    private bool headerRead;
    private Segment[] segments;
    private int segmentIndex;
    private Segment currentSegment;
    private ArchiveReader.StreamReader2 reader;
    private StreamBase[] streams;
    private ArchiveReader.StreamWriter2 writer;
    private BitReader2 bitReader;
    private bool disposed;
    private System.IO.Stream baseStream;
    private CacheEntry cacheEntry;

    /// <summary>
    /// Private, so instances can only be created from code inside this class.
    /// </summary>
    private ArchiveReader()
    {
        // State is typed object, so this stores a boxed int zero.
        this.State = 0;
        this.Mode = default(ArchiveReader.ReadMode);
        // Reset runs before bitReader is assigned, so bitReader is still null during this call.
        this.Reset();
        this.bitReader = new BitReader2();
        // Only a construction that finds no pool allocates one; later readers reuse the existing
        // pool.
        bool flag = ArchiveReader.bufferPool == null;
        if (flag)
        {
            ArchiveReader.bufferPool = new SharedBufferPool();
        }
    }
}
