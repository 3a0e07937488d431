using System;
using System.Text;

/// <summary>
/// A hyperlink of a sheet (ItemCollection): the cells it sits on, what its target is (SegmentKind)
/// and the target itself, the place in the target (location), the frame it opens in, the text it
/// shows and its tip, and its position in the collection (from 1). It writes its HLINK record
/// ([MS-XLS] HLink with [MS-OSHARED] Hyperlink Object) and its HLINKTOOLTIP record.
/// </summary>
internal sealed class Item
{
    private static readonly Guid LinkClass = new Guid("79EAC9D0-BAF9-11CE-8C82-00AA004BA90B");

    private static readonly Guid UrlMoniker = new Guid("79EAC9E0-BAF9-11CE-8C82-00AA004BA90B");

    private static readonly Guid FileMoniker = new Guid("00000303-0000-0000-C000-000000000046");

    private readonly ItemCollection owner;

    private RangeParser range;

    private readonly SegmentKind kind;

    private readonly string address;

    private readonly string location;

    private readonly string frame;

    private string tip;

    private readonly string text;

    private int position;

    /// <summary>
    /// A new hyperlink on range to address (a URL when it names a scheme, else a file; none when
    /// empty), at location in it, with its tip and the text it shows.
    /// </summary>
    public Item(ItemCollection owner, RangeParser range, string address, string location, string tip, string text)
        : this(owner, range, Classify(address), address, location, string.Empty, tip, text)
    {
    }

    public Item(ItemCollection owner, RangeParser range, SegmentKind kind, string address, string location, string frame, string tip, string text)
    {
        this.owner = owner;
        this.range = range;
        this.kind = kind;
        this.address = address ?? string.Empty;
        this.location = location ?? string.Empty;
        this.frame = frame ?? string.Empty;
        this.tip = tip ?? string.Empty;
        this.text = text ?? string.Empty;
    }

    private static SegmentKind Classify(string address)
    {
        if (string.IsNullOrEmpty(address))
        {
            return SegmentKind.Plain;
        }
        return address.Contains("://") || address.StartsWith("mailto:", StringComparison.OrdinalIgnoreCase) ? SegmentKind.Line3D : SegmentKind.List;
    }

    /// <summary>The cells the hyperlink sits on (null once it is removed).</summary>
    public RangeParser __nc091ccff81e3d60985d926c3()
    {
        return range;
    }

    public void __nc091ccff81e3d60985d926c3(RangeParser value)
    {
        range = value;
    }

    /// <summary>Sets the position in the collection.</summary>
    public void lqp(int value)
    {
        position = value;
    }

    public int GetPosition()
    {
        return position;
    }

    public SegmentKind GetKind()
    {
        return kind;
    }

    public string GetAddress()
    {
        return address;
    }

    public string GetLocation()
    {
        return location;
    }

    public string GetFrame()
    {
        return frame;
    }

    public string GetText()
    {
        return text;
    }

    /// <summary>The tip.</summary>
    public string __na86a8f2cbf0b0f6b9e026f25()
    {
        return tip;
    }

    public void __na86a8f2cbf0b0f6b9e026f25(string value)
    {
        tip = value ?? string.Empty;
    }

    /// <summary>
    /// The HLINK record (0x1B8): the cells, the hyperlink class, then the hyperlink object: its
    /// version and flags, the text shown, the frame, the target (a string, a URL moniker or a file
    /// moniker) and the location.
    /// </summary>
    public RecordBuilder lqq(BiffVersion version)
    {
        uint flags = 0;
        if (text.Length > 0)
        {
            flags |= 0x14;
        }
        if (frame.Length > 0)
        {
            flags |= 0x80;
        }
        if (kind == SegmentKind.Special)
        {
            flags |= 0x101;
        }
        else if (kind == SegmentKind.Line3D || kind == SegmentKind.List)
        {
            flags |= 0x01;
            if (kind == SegmentKind.Line3D || System.IO.Path.IsPathRooted(address))
            {
                flags |= 0x02;
            }
        }
        if (location.Length > 0)
        {
            flags |= 0x08;
        }
        RecordBuilder body = new RecordBuilder(128);
        body.aehq(range.ikx());
        body.aehq(range.ikx() + range.ilb() - 1);
        body.aehq(range.ikz());
        body.aehq(range.ikz() + range.ilc() - 1);
        Append(body, LinkClass.ToByteArray());
        body.aehq(2u);
        body.aehq(flags);
        if (text.Length > 0)
        {
            WriteString(body, text);
        }
        if (frame.Length > 0)
        {
            WriteString(body, frame);
        }
        if (kind == SegmentKind.Special)
        {
            WriteString(body, address);
        }
        else if (kind == SegmentKind.Line3D)
        {
            Append(body, UrlMoniker.ToByteArray());
            body.aehq((uint)((address.Length + 1) * 2));
            body.aehq(address);
            body.aehq(0);
        }
        else if (kind == SegmentKind.List)
        {
            WriteFile(body);
        }
        if (location.Length > 0)
        {
            WriteString(body, location);
        }
        return Frame(0x1B8, body);
    }

    /// <summary>
    /// A file moniker: no "..\" steps, the path in 8-bit characters (others as '?'), the end of
    /// the server part, its version, reserved bytes, and the path in UTF-16 where 8 bits do not
    /// hold it.
    /// </summary>
    private void WriteFile(RecordBuilder body)
    {
        Append(body, FileMoniker.ToByteArray());
        body.aehq(0);
        StringBuilder ansi = new StringBuilder(address.Length);
        bool wide = false;
        foreach (char c in address)
        {
            ansi.Append(c < 0x80 ? c : '?');
            wide |= c >= 0x80;
        }
        body.aehq((uint)(ansi.Length + 1));
        body.alvz(ansi.ToString());
        body.aehp((byte)0);
        body.aehq(0xFFFF);
        body.aehq(0xDEAD);
        Append(body, new byte[20]);
        if (wide)
        {
            body.aehq((uint)(6 + address.Length * 2));
            body.aehq((uint)(address.Length * 2));
            body.aehq(3);
            body.aehq(address);
        }
        else
        {
            body.aehq(0u);
        }
    }

    /// <summary>The HLINKTOOLTIP record (0x800): its own type, the cells, the tip.</summary>
    public RecordBuilder aifw(BiffVersion version)
    {
        RecordBuilder body = new RecordBuilder(16 + tip.Length * 2);
        body.aehq(0x800);
        body.aehq(range.ikx());
        body.aehq(range.ikx() + range.ilb() - 1);
        body.aehq(range.ikz());
        body.aehq(range.ikz() + range.ilc() - 1);
        body.aehq(tip);
        body.aehq(0);
        return Frame(0x800, body);
    }

    /// <summary>A string of the hyperlink object: its length with the closing zero, then both.</summary>
    private static void WriteString(RecordBuilder body, string value)
    {
        body.aehq((uint)(value.Length + 1));
        body.aehq(value);
        body.aehq(0);
    }

    private static void Append(RecordBuilder body, byte[] bytes)
    {
        foreach (byte b in bytes)
        {
            body.aehp(b);
        }
    }

    private static RecordBuilder Frame(int type, RecordBuilder body)
    {
        byte[] bytes = body.ToArray();
        RecordBuilder record = new RecordBuilder(4 + bytes.Length);
        record.aehp(type, bytes.Length);
        Append(record, bytes);
        return record;
    }
}
