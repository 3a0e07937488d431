/// <summary>
/// A compression codec of an ArchiveReader (TIFF): set up for a scheme, then asked to decode or
/// encode rows of the current strip. The base serves no scheme: it decodes and encodes nothing.
/// </summary>
internal abstract class StreamBase
{
    protected readonly ArchiveReader reader;
    protected readonly SourceStream scheme;
    protected readonly string name;

    protected StreamBase(ArchiveReader reader, SourceStream scheme, string name)
    {
        this.reader = reader;
        this.scheme = scheme;
        this.name = name;
    }

    public SourceStream GetScheme()
    {
        return scheme;
    }

    public string GetName()
    {
        return name;
    }

    /// <summary>Prepares the codec for its scheme; false where it cannot serve it.</summary>
    public virtual bool Init()
    {
        return true;
    }

    /// <summary>Sizes the codec's state for the current image before decoding.</summary>
    public virtual bool SetupDecode()
    {
        return true;
    }

    /// <summary>Starts decoding a strip.</summary>
    public virtual bool PreDecode(short plane)
    {
        return true;
    }

    /// <summary>Decodes count bytes of rows into buffer at offset.</summary>
    public virtual bool DecodeRow(byte[] buffer, int offset, int count, short plane)
    {
        return false;
    }

    /// <summary>Starts encoding a strip.</summary>
    public virtual bool PreEncode(short plane)
    {
        return true;
    }

    /// <summary>Encodes count bytes of rows from buffer at offset.</summary>
    public virtual bool EncodeRow(byte[] buffer, int offset, int count, short plane)
    {
        return false;
    }

    /// <summary>Finishes encoding a strip.</summary>
    public virtual bool PostEncode()
    {
        return true;
    }
}
