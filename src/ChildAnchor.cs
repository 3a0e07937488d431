/// <summary>
/// Where a shape inside a group sits ([MS-ODRAW] OfficeArtChildAnchor): its left, top, right and
/// bottom in the group's coordinates.
/// </summary>
internal sealed class ChildAnchor
{
    internal const int Type = 0xF00F;

    private bool present;

    private int left, top, right, bottom;

    public bool IsPresent()
    {
        return present;
    }

    /// <summary>Reads the anchor record's body.</summary>
    public void vjd(RecordBuilder data)
    {
        left = (int)data.alwf(0);
        top = (int)data.alwf(4);
        right = (int)data.alwf(8);
        bottom = (int)data.alwf(12);
        present = true;
    }

    public void CopyTo(ChildAnchor other)
    {
        other.present = present;
        other.left = left;
        other.top = top;
        other.right = right;
        other.bottom = bottom;
    }

    public int GetSize()
    {
        return present ? RecordReader2.Size + 16 : 0;
    }

    public void Write(RecordBuilder builder)
    {
        if (!present)
        {
            return;
        }
        RecordReader2.zbt(builder, 0, 0, Type, 16);
        builder.aehp(left);
        builder.aehp(top);
        builder.aehp(right);
        builder.aehp(bottom);
    }
}
