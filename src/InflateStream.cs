using System;
using System.IO;

internal sealed partial class InflateStream : StreamBase
{
    internal ResourceHandle Input;

    internal StreamHeader Header;

    internal OutputWindow Window;

    internal int Mode;

    internal int Level;

    internal int Flags;

    internal string Name;

    internal int Version;

    internal string Path;

    internal ArchiveReader.CompressionLevel Options;

    private BitReader2 primaryReader;

    private BitReader2 secondaryReader;

    private int stateValue1;

    private int stateValue2;

    private int stateValue3;

    private HuffmanNode currentNode;

    private byte[] workBuffer;

    private int workOffset;

    private int workLength;

    private int tableIndex;

    private int[] table;

    private int counter1;

    private int counter2;

    private int counter3;

    private int counter4;

    private int counter5;

    private int counter6;

    private int counter7;

    private InflateState inflateState;

    private bool finished;

    private byte[] inputBuffer;

    private int inputOffset;

    private int inputLength;

    private int inputPosition;

    private byte[] outputBuffer;

    private int outputPosition;

    /// <summary>
    /// Passes reader, source and name straight to the StreamBase constructor. Of this class's own
    /// fields only secondaryReader is set here, so Input, Header, Window, primaryReader, both
    /// buffers, table and currentNode stay null, and every counter, offset and flag stays zero or
    /// false after construction.
    /// </summary>
    public InflateStream(ArchiveReader reader, SourceStream source, string name)
        : base(reader, source, name)
    {
        // The field's type is BitReader2, so this assignment compiles only because ByteBuffer
        // converts to BitReader2, whether by inheritance or by an implicit conversion.
        secondaryReader = new ByteBuffer();
    }
}
