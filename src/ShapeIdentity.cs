/// <summary>
/// A shape's identity ([MS-ODRAW] OfficeArtFSP): its shape type (the record's instance), its id
/// in the drawing, and its flags (0x1 group, 0x2 child of a group, 0x4 patriarch, 0x200 has an
/// anchor, 0x800 has a shape type).
/// </summary>
internal sealed class ShapeIdentity
{
    internal const int Type = 0xF00A;

    private int version = 2;

    private int shapeType;

    private uint id;

    private uint flags;

    /// <summary>Reads the record whose header is reader.</summary>
    public void Read(RecordReader2 reader, RecordBuilder data)
    {
        version = reader.GetVersion();
        shapeType = reader.zbu();
        id = data.alwf(0);
        flags = data.alwf(4);
    }

    /// <summary>The shape's id.</summary>
    public uint vqg()
    {
        return id;
    }

    public void vqg(uint value)
    {
        id = value;
    }

    public int GetShapeType()
    {
        return shapeType;
    }

    public void SetShapeType(int value)
    {
        shapeType = value;
    }

    public void SetVersion(int value)
    {
        version = value;
    }

    public uint GetFlags()
    {
        return flags;
    }

    public void SetFlags(uint value)
    {
        flags = value;
    }

    public void CopyTo(ShapeIdentity other)
    {
        other.version = version;
        other.shapeType = shapeType;
        other.id = id;
        other.flags = flags;
    }

    public void Write(RecordBuilder builder)
    {
        RecordReader2.zbt(builder, version, shapeType, Type, 8);
        builder.aehq(id);
        builder.aehq(flags);
    }
}
