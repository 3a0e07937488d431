using System.Collections.Generic;

/// <summary>
/// The workbook's cell formats (the XF records of its cells): each refers to a font of the font
/// table, and is held once and counted by the cells that use it. Format 0 is the default. In the
/// written file the 15 style formats come first, so format n is written as XF 15 + n.
/// </summary>
internal sealed class CellFormats
{
    private struct Entry
    {
        public int Font;
    }

    private readonly ContextMap fonts = new ContextMap();

    private readonly List<Entry> entries = new List<Entry>();

    private readonly List<int> uses = new List<int>();

    private readonly Dictionary<Entry, int> indexByEntry = new Dictionary<Entry, int>();

    public CellFormats()
    {
        Add(new Entry());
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

    /// <summary>The font table.</summary>
    public ContextMap hst()
    {
        return fonts;
    }

    /// <summary>The font of format.</summary>
    public int ahne(int format)
    {
        return format >= 0 && format < entries.Count ? entries[format].Font : 0;
    }

    /// <summary>The format that differs from format only in its font.</summary>
    public int hst(int format, int font)
    {
        Entry entry = format >= 0 && format < entries.Count ? entries[format] : entries[0];
        entry.Font = font;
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
