/// <summary>
/// A box of a JP2 file, read from zle (seek with Write, read with WriteBlock): its start, its
/// length (from the 8-byte box header), its end and where its contents start (zlh). zlc is the
/// type of the box kind last loaded.
/// </summary>
internal abstract class ProfileBase
{
    public static int zlc;

    protected internal readonly IStreamCodec zle;
    protected internal readonly int boxStart;
    protected internal readonly int length;
    protected internal readonly int boxEnd;
    protected internal readonly int zlh;

    protected ProfileBase(IStreamCodec stream, int position)
    {
        byte[] header = new byte[8];
        zle = stream;
        boxStart = position;
        zle.Write(position);
        zle.WriteBlock(header, 0, 8);
        zlh = position + 8;
        length = ByteReader.aixk(header, 0);
        boxEnd = position + length;
        if (length == 1)
        {
            throw new MatrixException("JP2 boxes with extended lengths are not supported");
        }
    }

    /// <summary>The big-endian unsigned value of count bytes at offset.</summary>
    protected static int ReadUnsigned(byte[] data, int offset, int count)
    {
        int value = 0;
        for (int i = 0; i < count; i++)
        {
            value = (value << 8) | data[offset + i];
        }
        return value;
    }
}
