using System;

/// <summary>
/// A shape of a sheet's drawing (ChunkOwner). It holds its Office Drawing records ([MS-ODRAW]): its
/// identity (OfficeArtFSP), property tables, anchor in the sheet or in its group, and its BIFF
/// object ([MS-XLS] OBJ: the object type and id of its ftCmo, then the object's own subrecords as
/// they were read), its size in points and, for shapes that carry text, the text (a TXO record,
/// ChunkWriter). It writes itself back as a shape container, its OBJ record and its text.
/// </summary>
internal class Device
{
    internal const int ShapeContainer = 0xF004, GroupContainer = 0xF003, PropertyTable = 0xF00B, ExtraPropertyTable = 0xF122;

    internal const int ClientData = 0xF011, ClientTextbox = 0xF00D;

    /// <summary>The BIFF record of a shape's object.</summary>
    internal const int ObjectRecord = 0x5D;

    protected ChunkOwner owner;

    private readonly ShapeIdentity identity = new ShapeIdentity();

    private readonly ShapeProperties properties = new ShapeProperties();

    private readonly ShapeProperties extraProperties = new ShapeProperties();

    private readonly ClientAnchor anchor = new ClientAnchor();

    private readonly ChildAnchor childAnchor = new ChildAnchor();

    private int objectType = -1;

    private int objectId;

    private int objectFlags;

    /// <summary>The OBJ record's subrecords after ftCmo, as read; null for a shape made here.</summary>
    private byte[] objectData;

    /// <summary>The shape's text, for shapes that carry one.</summary>
    protected ChunkWriter text;

    private double width;

    private double height;

    /// <summary>A shape read from the drawing: its identity record.</summary>
    public Device(ChunkOwner owner, RecordReader2 reader, RecordBuilder data)
    {
        this.owner = owner;
        identity.Read(reader, data);
    }

    /// <summary>A new shape of that shape type with those identity flags.</summary>
    public Device(ChunkOwner owner, byte version, int shapeType, int flags)
    {
        this.owner = owner;
        identity.SetVersion(version);
        identity.SetShapeType(shapeType);
        identity.SetFlags((uint)flags);
    }

    /// <summary>A shape that takes everything other holds (the concrete kind of a form control).</summary>
    protected Device(Device other)
    {
        owner = other.owner;
        other.identity.CopyTo(identity);
        other.properties.CopyTo(properties);
        other.extraProperties.CopyTo(extraProperties);
        other.anchor.CopyTo(anchor);
        other.childAnchor.CopyTo(childAnchor);
        objectType = other.objectType;
        objectId = other.objectId;
        objectFlags = other.objectFlags;
        objectData = other.objectData;
        text = other.text;
        width = other.width;
        height = other.height;
    }

    /// <summary>A group that has not read its identity yet.</summary>
    protected Device(ChunkOwner owner)
    {
        this.owner = owner;
    }

    /// <summary>Makes the shape a new object of that type, with a new id.</summary>
    protected void MakeObject(int type)
    {
        objectType = type;
        objectId = owner.NextId();
        objectFlags = 0x6011;
    }

    /// <summary>The object type of the OBJ record (25 a note, 8 a picture, 20 a drop-down, ...).</summary>
    public int ahzj()
    {
        return objectType;
    }

    /// <summary>The property table.</summary>
    public ShapeProperties ahzk()
    {
        return properties;
    }

    public ShapeProperties GetProperties()
    {
        return properties;
    }

    /// <summary>The tertiary property table.</summary>
    public ShapeProperties ahzp()
    {
        return extraProperties;
    }

    /// <summary>The anchor in the sheet.</summary>
    public ClientAnchor ahzm()
    {
        return anchor;
    }

    /// <summary>The anchor in the group.</summary>
    public ChildAnchor ahzn()
    {
        return childAnchor;
    }

    /// <summary>The identity: shape type, id and flags.</summary>
    public ShapeIdentity ahzo()
    {
        return identity;
    }

    /// <summary>Whether the shape moves with its cells, as ChunkOwner moves anchors.</summary>
    public bool ahzq()
    {
        return anchor.MovesWithCells();
    }

    /// <summary>The object id of the OBJ record, 0 before it is read.</summary>
    public int ahzt()
    {
        return objectId;
    }

    /// <summary>Whether the shape shows (bit 1 of the group properties 0x3BF, fHidden, is clear).</summary>
    public bool kcq()
    {
        return (properties.GetProperty(0x3BF) & 2) == 0;
    }

    /// <summary>Shows or hides the shape (fHidden with its use bit 0x20000).</summary>
    public void kcp(bool visible)
    {
        uint flags = properties.GetProperty(0x3BF) | 0x20000;
        properties.SetProperty(0x3BF, visible ? flags & ~2u : flags | 2);
    }

    public double Width
    {
        get { return width; }
        set
        {
            width = value;
            Place();
        }
    }

    public double Height
    {
        get { return height; }
        set
        {
            height = value;
            Place();
        }
    }

    /// <summary>
    /// Sets the bottom-right of the anchor from its top-left and the size, through the drawing's
    /// conversion (points to cells), where it has one.
    /// </summary>
    protected void Place()
    {
        ConversionHandler convert = owner == null ? null : owner.GetItems().GetConverter();
        if (convert == null || !anchor.IsPresent())
        {
            return;
        }
        ushort top, topOffset, bottom, bottomOffset, left, leftOffset, right, rightOffset;
        convert(anchor.rwe(), anchor.rwc(), width, height, out top, out topOffset, out bottom, out bottomOffset, out left, out leftOffset, out right, out rightOffset);
        anchor.Set(top, bottom, left, right, topOffset, bottomOffset, leftOffset, rightOffset);
    }

    /// <summary>
    /// Reads the shape's OBJ record: its first subrecord, ftCmo (0x15), holds the object type, id
    /// and flags; the subrecords after it are kept. Returns 1, or -1 for a record that has none.
    /// </summary>
    public int __ne43452554afda12932d048f5(RecordBuilder record)
    {
        if (record == null || record.aehq() < 22 || record.alwn(0) != 0x15)
        {
            return -1;
        }
        objectType = record.alwn(4);
        objectId = record.alwn(6);
        objectFlags = record.alwn(8);
        objectData = new byte[record.aehq() - 22];
        for (int i = 0; i < objectData.Length; i++)
        {
            objectData[i] = record.alwo(22 + i);
        }
        owner.RaiseIdCounter(objectId);
        return 1;
    }

    /// <summary>The OBJ subrecords after ftCmo.</summary>
    protected byte[] GetObjectData()
    {
        return objectData;
    }

    /// <summary>Reads the shape's text from its TXO record and continuations.</summary>
    protected int ReadText(RecordWriter writer, bool decode)
    {
        if (text == null)
        {
            text = new ChunkWriter(owner);
        }
        return text.Parse(writer, decode);
    }

    private bool HasText()
    {
        return text != null && text.GetName().Length > 0;
    }

    /// <summary>How many shapes the shape counts in its drawing.</summary>
    internal virtual int CountShapes()
    {
        return 1;
    }

    /// <summary>The bytes of the shape's Office Drawing records.</summary>
    internal virtual int GetEscherSize()
    {
        return RecordReader2.Size + GetOwnSize() + (HasText() ? RecordReader2.Size : 0);
    }

    /// <summary>The bytes of the shape container's records up to its client data.</summary>
    protected int GetOwnSize()
    {
        return RecordReader2.Size + 8 + properties.GetSize() + extraProperties.GetSize() + anchor.GetSize() + childAnchor.GetSize()
            + (objectType >= 0 ? RecordReader2.Size : 0);
    }

    /// <summary>Writes the identity, property tables, anchors and client data.</summary>
    protected void WriteOwnRecords(RecordBuilder builder)
    {
        identity.Write(builder);
        properties.Write(builder, PropertyTable);
        extraProperties.Write(builder, ExtraPropertyTable);
        childAnchor.Write(builder);
        anchor.Write(builder);
        if (objectType >= 0)
        {
            RecordReader2.zbt(builder, 0, 0, ClientData, 0);
        }
    }

    /// <summary>
    /// Writes the shape: its container into the drawing record being filled, which then goes out
    /// (the OBJ record must follow the client data), its OBJ record, and its text box with its TXO
    /// records.
    /// </summary>
    internal virtual void WriteRecords(ref RecordBuilder current, RecordWriter writer, bool encode)
    {
        RecordReader2.zbt(current, 15, 0, ShapeContainer, (uint)(GetEscherSize() - RecordReader2.Size));
        WriteOwnRecords(current);
        WriteObject(ref current, writer);
        if (HasText())
        {
            RecordReader2.zbt(current, 0, 0, ClientTextbox, 0);
            Flush(ref current, writer);
            text.WriteChunks(new RecordBuilder(64), writer, encode);
        }
    }

    /// <summary>Sends the drawing record out and the OBJ record after it.</summary>
    protected void WriteObject(ref RecordBuilder current, RecordWriter writer)
    {
        if (objectType < 0)
        {
            return;
        }
        Flush(ref current, writer);
        byte[] rest = objectData ?? DefaultObjectData();
        RecordBuilder record = new RecordBuilder(26 + rest.Length);
        record.aehp(ObjectRecord, 22 + rest.Length);
        record.aehq(0x15);
        record.aehq(0x12);
        record.aehq(objectType);
        record.aehq(objectId);
        record.aehq(objectFlags);
        record.aehp(0);
        record.aehp(0);
        record.aehp(0);
        foreach (byte b in rest)
        {
            record.aehp(b);
        }
        writer.ahmm(record);
        WriteAfterObject(writer);
    }

    /// <summary>Records that belong right after the OBJ record (a chart's substream).</summary>
    protected virtual void WriteAfterObject(RecordWriter writer)
    {
    }

    /// <summary>The subrecords a new object of this kind has after ftCmo: here only ftEnd.</summary>
    protected virtual byte[] DefaultObjectData()
    {
        return new byte[4];
    }

    /// <summary>
    /// Sends the drawing record being filled out (its length patched) and starts the next one;
    /// a record that holds nothing but its header stays.
    /// </summary>
    internal static void Flush(ref RecordBuilder current, RecordWriter writer)
    {
        if (current.aehq() <= 4)
        {
            return;
        }
        current.alwl((ushort)(current.aehq() - 4), 2);
        writer.ahmm(current);
        current = new RecordBuilder(256);
        current.aehq(0xEC);
        current.aehq(0);
    }
}

/// <summary>A shape of type 0 outside a group (no geometry of its own).</summary>
internal sealed class BlankShape : Device
{
    public BlankShape(ChunkOwner owner, RecordReader2 reader, RecordBuilder data)
        : base(owner, reader, data)
    {
    }
}

/// <summary>An auto shape (a rectangle, an arrow, a text frame of another type, ...).</summary>
internal sealed class GenericShape : Device
{
    public GenericShape(ChunkOwner owner, RecordReader2 reader, RecordBuilder data)
        : base(owner, reader, data)
    {
    }

    /// <summary>Reads the shape's text.</summary>
    public int nuk(RecordWriter writer, bool decode)
    {
        return ReadText(writer, decode);
    }
}

/// <summary>
/// A form control (shape type 201) until its OBJ record tells which control it is; ChunkOwner then
/// puts the concrete kind in its place.
/// </summary>
internal sealed class ShapeBase4 : Device
{
    public ShapeBase4(ChunkOwner owner, RecordReader2 reader, RecordBuilder data)
        : base(owner, reader, data)
    {
    }
}

/// <summary>A button (object type 7) and its caption.</summary>
internal sealed class RectangleShape : Device
{
    public RectangleShape(ShapeBase4 shape)
        : base(shape)
    {
    }

    public int hdo(RecordWriter writer, bool decode)
    {
        return ReadText(writer, decode);
    }
}

/// <summary>A check box (object type 11) and its label.</summary>
internal sealed class ArcShape : Device
{
    public ArcShape(ShapeBase4 shape)
        : base(shape)
    {
    }

    public int zha(RecordWriter writer, bool decode)
    {
        return ReadText(writer, decode);
    }
}

/// <summary>A group box (object type 19) and its label.</summary>
internal sealed class LineShape : Device
{
    public LineShape(ShapeBase4 shape)
        : base(shape)
    {
    }

    public int kju(RecordWriter writer, bool decode)
    {
        return ReadText(writer, decode);
    }
}

/// <summary>An option button (object type 12) and its label.</summary>
internal sealed class PolygonShape : Device
{
    public PolygonShape(ShapeBase4 shape)
        : base(shape)
    {
    }

    public int ssz(RecordWriter writer, bool decode)
    {
        return ReadText(writer, decode);
    }
}

/// <summary>A control that draws a picture (object type 8) and its text.</summary>
internal sealed class ConnectorShape : Device
{
    public ConnectorShape(ShapeBase4 shape)
        : base(shape)
    {
    }

    public int zsy(RecordWriter writer, bool decode)
    {
        return ReadText(writer, decode);
    }
}

/// <summary>
/// A chart object (object type 5). Its chart (the substream from the chart's BOF to its EOF that
/// follows the OBJ record, ShapeId) is kept and written back after the OBJ record.
/// </summary>
internal sealed class ChartShape : Device
{
    private ShapeId chart;

    public ChartShape(ShapeBase4 shape)
        : base(shape)
    {
    }

    /// <summary>Takes the chart's substream; returns 1.</summary>
    public int skr(ShapeId substream)
    {
        chart = substream;
        return 1;
    }

    protected override void WriteAfterObject(RecordWriter writer)
    {
        if (chart != null)
        {
            writer.hrl(chart.GetRecords());
        }
    }
}

/// <summary>A picture (shape type 75, object type 8): its picture's index and transparent colour.</summary>
internal sealed class IColorSource : Device
{
    /// <summary>The properties of the picture's index in the drawing group (pib) and transparent colour.</summary>
    private const ushort PictureIndex = 0x104, TransparentColor = 0x107;

    public IColorSource(ChunkOwner owner, RecordReader2 reader, RecordBuilder data)
        : base(owner, reader, data)
    {
    }

    public IColorSource(ChunkOwner owner, byte version, int shapeType, int flags)
        : base(owner, version, shapeType, flags)
    {
        MakeObject(8);
    }

    /// <summary>Puts the picture's top-left corner at the cell (row, column).</summary>
    public void adzw(ushort row, ushort column)
    {
        ahzm().Set(row, row, column, column, 0, 0, 0, 0);
        Place();
    }

    /// <summary>Shows the picture of that index (from 1) of the drawing group.</summary>
    public void adzw(int picture)
    {
        GetProperties().SetProperty(PictureIndex, (uint)picture, true);
    }

    /// <summary>The transparent colour as ARGB (opaque), 0 when there is none.</summary>
    public ulong adzw()
    {
        if (!alty())
        {
            return 0;
        }
        uint color = GetProperties().GetProperty(TransparentColor);
        return 0xFF000000u | (color & 0xFF) << 16 | color & 0xFF00 | color >> 16 & 0xFF;
    }

    /// <summary>Sets the transparent colour from ARGB (the file keeps red, green, blue).</summary>
    public void adzw(ulong argb)
    {
        uint color = (uint)(argb >> 16 & 0xFF | argb & 0xFF00 | (argb & 0xFF) << 16);
        GetProperties().SetProperty(TransparentColor, color);
    }

    /// <summary>Whether the picture has a transparent colour.</summary>
    public bool alty()
    {
        return GetProperties().HasProperty(TransparentColor);
    }

    /// <summary>Removes the transparent colour.</summary>
    public void altz()
    {
        GetProperties().RemoveProperty(TransparentColor);
    }

    /// <summary>ftCf (the clipboard format, 0xFFFF: a picture of the drawing), ftPioGrbit, ftEnd.</summary>
    protected override byte[] DefaultObjectData()
    {
        return new byte[] { 0x07, 0, 0x02, 0, 0xFF, 0xFF, 0x08, 0, 0x02, 0, 0x01, 0, 0, 0, 0, 0 };
    }
}

/// <summary>
/// A text box (shape type 202). A cell's note (object type 25) is one: it knows its cell, its
/// options (bit 1: shown) and author from the NOTE record, and writes that record back.
/// </summary>
internal sealed class TextShape : Device
{
    private ushort row;

    private ushort column;

    private ushort options;

    private string author = string.Empty;

    public TextShape(ChunkOwner owner, RecordReader2 reader, RecordBuilder data)
        : base(owner, reader, data)
    {
    }

    public TextShape(ChunkOwner owner, byte version, int shapeType, int flags)
        : base(owner, version, shapeType, flags)
    {
    }

    /// <summary>The row of the note's cell.</summary>
    public ushort Row
    {
        get { return row; }
    }

    /// <summary>The column of the note's cell.</summary>
    public ushort aiaw()
    {
        return column;
    }

    public void SetCell(int row, int column)
    {
        this.row = (ushort)row;
        this.column = (ushort)column;
    }

    /// <summary>The note's options.</summary>
    public ushort koh()
    {
        return options;
    }

    /// <summary>The object id the NOTE record names.</summary>
    public ushort kcp()
    {
        return (ushort)ahzt();
    }

    /// <summary>The text.</summary>
    public string aiax()
    {
        return text == null ? string.Empty : text.GetName();
    }

    public void SetText(string value)
    {
        if (text == null)
        {
            text = new ChunkWriter(owner);
        }
        text.SetName(value);
    }

    public string GetAuthor()
    {
        return author;
    }

    /// <summary>
    /// Makes the text box a new note of the cell (row, column): a box from the next column, a row
    /// above, three columns wide and four rows high.
    /// </summary>
    public void kog(int row, int column)
    {
        SetCell(row, column);
        MakeObject(25);
        int top = Math.Max(0, row - 1);
        ahzm().Set((ushort)top, (ushort)(top + 4), (ushort)(column + 1), (ushort)(column + 4), 0, 0, 0, 0);
    }

    /// <summary>Reads the text box's text.</summary>
    public int kog(RecordWriter writer, bool decode)
    {
        return ReadText(writer, decode);
    }

    /// <summary>Takes the NOTE record's cell, options and author; returns 1.</summary>
    public int kog(ushort row, ushort column, ushort options, string author)
    {
        this.row = row;
        this.column = column;
        this.options = options;
        this.author = author ?? string.Empty;
        return 1;
    }

    /// <summary>ftNts (a note's identifier and whether it is shared), ftEnd.</summary>
    protected override byte[] DefaultObjectData()
    {
        byte[] data = new byte[4 + 22 + 4];
        data[0] = 0x0D;
        data[2] = 0x16;
        Guid.NewGuid().ToByteArray().CopyTo(data, 4);
        return data;
    }
}

/// <summary>
/// A drop-down (object type 20): the arrows of an AutoFilter are ones. It knows its cell from its
/// anchor, and whether it is an AutoFilter arrow from its list data (ftLbsData, list type 4).
/// </summary>
internal sealed class RowShape : Device
{
    private bool autoFilter;

    public RowShape(ShapeBase4 shape)
        : base(shape)
    {
        autoFilter = ReadListType() == 4;
    }

    /// <summary>A new drop-down of the cell (row, column).</summary>
    public RowShape(ChunkOwner owner, int row, int column, bool autoFilter)
        : base(owner, 2, 201, 0xA00)
    {
        this.autoFilter = autoFilter;
        MakeObject(20);
        ahzm().Set((ushort)row, (ushort)(row + 1), (ushort)column, (ushort)(column + 1), 0, 0, 0, 0);
    }

    public int Row
    {
        get { return ahzm().rwc(); }
    }

    /// <summary>The column.</summary>
    public int alsg()
    {
        return ahzm().rwe();
    }

    /// <summary>Whether the drop-down is an AutoFilter arrow.</summary>
    public bool aduh()
    {
        return autoFilter;
    }

    /// <summary>
    /// The list type of the ftLbsData subrecord (0x13): after its formula (a size and that many
    /// bytes), the line count and selection, the high byte of the options; -1 without one.
    /// </summary>
    private int ReadListType()
    {
        byte[] data = GetObjectData();
        int position = 0;
        while (data != null && position + 4 <= data.Length)
        {
            int type = data[position] | data[position + 1] << 8;
            int size = data[position + 2] | data[position + 3] << 8;
            if (type == 0x13)
            {
                int formula = position + 4;
                if (formula + 2 > data.Length)
                {
                    return -1;
                }
                int options = formula + 2 + (data[formula] | data[formula + 1] << 8) + 4;
                return options + 1 < data.Length ? data[options + 1] : -1;
            }
            if (type == 0)
            {
                break;
            }
            position += 4 + size;
        }
        return -1;
    }

    /// <summary>
    /// ftSbs (scroll data), ftLbsData (no formula, no lines, the list type: 4 an AutoFilter
    /// arrow, 1 a plain list; a drop-down of eight lines, no text) and ftEnd.
    /// </summary>
    protected override byte[] DefaultObjectData()
    {
        byte[] data = new byte[4 + 20 + 4 + 10 + 9 + 4];
        data[0] = 0x0C;
        data[2] = 0x14;
        int position = 24;
        data[position] = 0x13;
        data[position + 2] = 0xEE;
        data[position + 3] = 0x1F;
        position += 4 + 2 + 4;
        data[position + 1] = (byte)(autoFilter ? 4 : 1);
        position += 4;
        data[position] = 2;
        data[position + 2] = 8;
        return data;
    }
}

/// <summary>
/// A group of shapes (an OfficeArtSpgrContainer): its own shape container (with the coordinate
/// space it gives its shapes), its parent group, if any, and its shapes.
/// </summary>
internal sealed class GroupShape : Device
{
    private readonly GroupShape parent;

    private readonly ShapeList shapes = new ShapeList(null, null);

    private readonly GroupRect space = new GroupRect();

    public GroupShape(ChunkOwner owner, GroupShape parent)
        : base(owner)
    {
        this.parent = parent;
    }

    /// <summary>The group the group is in, or null.</summary>
    public GroupShape hiw()
    {
        return parent;
    }

    /// <summary>The group's shapes.</summary>
    public ShapeList ahlq()
    {
        return shapes;
    }

    /// <summary>The coordinate space of the group's shapes.</summary>
    public GroupRect ahlr()
    {
        return space;
    }

    /// <summary>Reads the group's own identity record.</summary>
    public void kco(RecordReader2 reader, RecordBuilder data)
    {
        ahzo().Read(reader, data);
    }

    internal override int CountShapes()
    {
        return 1 + shapes.oaf();
    }

    internal override int GetEscherSize()
    {
        return RecordReader2.Size + RecordReader2.Size + RecordReader2.Size + 16 + GetOwnSize() + shapes.oae();
    }

    internal override void WriteRecords(ref RecordBuilder current, RecordWriter writer, bool encode)
    {
        RecordReader2.zbt(current, 15, 0, GroupContainer, (uint)(GetEscherSize() - RecordReader2.Size));
        RecordReader2.zbt(current, 15, 0, ShapeContainer, (uint)(RecordReader2.Size + 16 + GetOwnSize()));
        space.Write(current);
        WriteOwnRecords(current);
        WriteObject(ref current, writer);
        for (int i = 0; i < shapes.oad(); i++)
        {
            shapes[i].WriteRecords(ref current, writer, encode);
        }
    }
}
