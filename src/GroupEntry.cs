/// <summary>
/// A font of a rich-text font table: its number there (kpq), the number it gets in a merged table
/// (kpr), and the rest of its entry after the number (kps).
/// </summary>
internal sealed class GroupEntry
{
    internal int kpq;
    internal int kpr;
    internal TextBuffer2 kps = new TextBuffer2(32);

    internal GroupEntry(int index)
    {
        kpq = index;
    }

    internal GroupEntry(int index, TextBuffer2 name)
        : this(index)
    {
        kps.wsw(name);
    }

    internal int Index
    {
        get { return kpq; }
        set { kpq = value; }
    }

    internal int NewIndex
    {
        get { return kpr; }
        set { kpr = value; }
    }

    internal TextBuffer2 Name
    {
        get { return kps; }
    }
}

/// <summary>
/// A colour of a rich-text colour table: its number there (hkf), the number it gets in a merged
/// table (hkg), and the colour (hkh).
/// </summary>
internal sealed class ColorEntry2
{
    internal int hkf;
    internal int hkg;
    internal System.Drawing.Color hkh = System.Drawing.Color.Black;

    internal int Index
    {
        get { return hkf; }
        set { hkf = value; }
    }

    internal int MappedIndex
    {
        get { return hkg; }
        set { hkg = value; }
    }

    internal System.Drawing.Color Color
    {
        get { return hkh; }
        set { hkh = value; }
    }
}
