/// <summary>
/// Where a shape of a sheet sits ([MS-XLS] OfficeArtClientAnchorSheet): its flags (bit 0: the
/// shape does not move with its cells, bit 1: it is not sized with them), the top-left cell
/// (column, row) with offsets into it, and the bottom-right cell with offsets (1/1024 of a
/// column's width, 1/256 of a row's height). rwc..rwf are the top row, bottom row, left column
/// and right column; rwg..rwj the top, bottom, left and right offsets.
/// </summary>
internal sealed class ClientAnchor
{
    internal const int Type = 0xF010;

    private bool present;

    private ushort flags;

    private ushort left, leftOffset, top, topOffset, right, rightOffset, bottom, bottomOffset;

    /// <summary>Whether the shape has this anchor (a shape in a group has a child anchor instead).</summary>
    public bool IsPresent()
    {
        return present;
    }

    /// <summary>Whether the shape moves with its cells when rows or columns are added or removed.</summary>
    public bool MovesWithCells()
    {
        return present && (flags & 1) == 0;
    }

    public ushort rwc() { return top; }

    public void rwc(ushort row)
    {
        top = row;
        present = true;
    }

    /// <summary>Reads the anchor record's body: flags, then left, top, right and bottom with offsets.</summary>
    public void rwc(RecordBuilder data)
    {
        flags = data.alwn(0);
        left = data.alwn(2);
        leftOffset = data.alwn(4);
        top = data.alwn(6);
        topOffset = data.alwn(8);
        right = data.alwn(10);
        rightOffset = data.alwn(12);
        bottom = data.alwn(14);
        bottomOffset = data.alwn(16);
        present = true;
    }

    public ushort rwd() { return bottom; }

    public ushort rwe() { return left; }

    public void rwe(ushort column)
    {
        left = column;
        present = true;
    }

    public ushort rwf() { return right; }

    public ushort rwg() { return topOffset; }

    public ushort rwh() { return bottomOffset; }

    public ushort rwi() { return leftOffset; }

    public ushort rwj() { return rightOffset; }

    /// <summary>Places the anchor, in the order of rwc..rwj.</summary>
    public void Set(ushort top, ushort bottom, ushort left, ushort right, ushort topOffset, ushort bottomOffset, ushort leftOffset, ushort rightOffset)
    {
        this.top = top;
        this.bottom = bottom;
        this.left = left;
        this.right = right;
        this.topOffset = topOffset;
        this.bottomOffset = bottomOffset;
        this.leftOffset = leftOffset;
        this.rightOffset = rightOffset;
        present = true;
    }

    public void CopyTo(ClientAnchor other)
    {
        other.present = present;
        other.flags = flags;
        other.Set(top, bottom, left, right, topOffset, bottomOffset, leftOffset, rightOffset);
        other.present = present;
    }

    public int GetSize()
    {
        return present ? RecordReader2.Size + 18 : 0;
    }

    public void Write(RecordBuilder builder)
    {
        if (!present)
        {
            return;
        }
        RecordReader2.zbt(builder, 0, 0, Type, 18);
        builder.aehp(flags);
        builder.aehp(left);
        builder.aehp(leftOffset);
        builder.aehp(top);
        builder.aehp(topOffset);
        builder.aehp(right);
        builder.aehp(rightOffset);
        builder.aehp(bottom);
        builder.aehp(bottomOffset);
    }
}
