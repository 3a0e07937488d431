using System;
using System.Collections.Generic;

/// <summary>
/// The workbook's cell formats (the XF records of its cells): each refers to a font of the font
/// table and holds the cell's borders, and is held once and counted by the cells that use it.
/// Format 0 is the default. In the written file the 15 style formats come first, so format n is
/// written as XF 15 + n. Colours are kept as palette entries (8 to 63, 0x7FFF automatic) and
/// handed out as colour indexes (1 to 56, -4105 automatic).
/// </summary>
internal sealed class CellFormats
{
    /// <summary>The borders of a format: left, right, top, bottom, diagonal down, diagonal up.</summary>
    internal const int BorderCount = 6;

    /// <summary>What each border holds: its line style, its weight and its palette entry.</summary>
    internal const int Style = 0, Weight = 1, Color = 2;

    private const int Automatic = 0x7FFF;

    private sealed class Entry
    {
        public int Font;
        public readonly int[] Borders = new int[BorderCount * 3];

        public Entry Copy()
        {
            Entry copy = new Entry();
            copy.Font = Font;
            Array.Copy(Borders, copy.Borders, Borders.Length);
            return copy;
        }

        public override bool Equals(object obj)
        {
            Entry other = obj as Entry;
            if (other == null || other.Font != Font)
            {
                return false;
            }
            for (int i = 0; i < Borders.Length; i++)
            {
                if (other.Borders[i] != Borders[i])
                {
                    return false;
                }
            }
            return true;
        }

        public override int GetHashCode()
        {
            int hash = Font;
            foreach (int value in Borders)
            {
                hash = hash * 31 + value;
            }
            return hash;
        }
    }

    private readonly ContextMap fonts = new ContextMap();

    private readonly ColorPalette palette = new ColorPalette();

    private readonly List<Entry> entries = new List<Entry>();

    private readonly List<int> uses = new List<int>();

    private readonly Dictionary<Entry, int> indexByEntry = new Dictionary<Entry, int>();

    public CellFormats()
    {
        Entry standard = new Entry();
        for (int border = 0; border < BorderCount; border++)
        {
            standard.Borders[border * 3 + Color] = Automatic;
        }
        Add(standard);
    }

    private int Add(Entry entry)
    {
        int index;
        if (indexByEntry.TryGetValue(entry, out index))
        {
            return index;
        }
        entries.Add(entry);
        uses.Add(0);
        indexByEntry[entry] = entries.Count - 1;
        return entries.Count - 1;
    }

    private Entry Get(int format)
    {
        return format >= 0 && format < entries.Count ? entries[format] : entries[0];
    }

    /// <summary>The number of formats.</summary>
    public int Count
    {
        get { return entries.Count; }
    }

    /// <summary>The font table.</summary>
    public ContextMap hst()
    {
        return fonts;
    }

    /// <summary>The palette.</summary>
    public ColorPalette ahnb()
    {
        return palette;
    }

    /// <summary>The colour index of a palette entry.</summary>
    public int hst(int entry)
    {
        return entry >= 8 && entry <= 63 ? entry - 7 : -4105;
    }

    /// <summary>The palette entry of a colour index.</summary>
    public ushort ahow(int colorIndex)
    {
        return (ushort)(colorIndex >= 1 && colorIndex <= 56 ? colorIndex + 7 : Automatic);
    }

    /// <summary>The font of format.</summary>
    public int ahne(int format)
    {
        return Get(format).Font;
    }

    /// <summary>The format that differs from format only in its font.</summary>
    public int hst(int format, int font)
    {
        Entry entry = Get(format).Copy();
        entry.Font = font;
        return Add(entry);
    }

    /// <summary>What (Style, Weight or Color) border of format holds.</summary>
    public int GetBorder(int format, int border, int part)
    {
        return Get(format).Borders[border * 3 + part];
    }

    /// <summary>The format that differs from format only in that part of border.</summary>
    public int SetBorder(int format, int border, int part, int value)
    {
        Entry entry = Get(format).Copy();
        entry.Borders[border * 3 + part] = value;
        return Add(entry);
    }

    /// <summary>One more cell uses format.</summary>
    public void Acquire(int format)
    {
        if (format > 0 && format < uses.Count)
        {
            uses[format]++;
        }
    }

    /// <summary>One cell fewer uses format.</summary>
    public void adft(int format)
    {
        if (format > 0 && format < uses.Count && uses[format] > 0)
        {
            uses[format]--;
        }
    }

    /// <summary>A cell moves from format oldFormat to newFormat.</summary>
    public void adfs(int oldFormat, int newFormat)
    {
        adft(oldFormat);
        Acquire(newFormat);
    }

    /// <summary>The index format is written under (the XF number).</summary>
    public int __nee5e0ea615cd51030783acb2(int format)
    {
        return 15 + format;
    }
}
