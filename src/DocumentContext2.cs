using System.Collections.Generic;

/// <summary>
/// The font table of a converted document: the font names, numbered from 0 in the order they
/// were first used.
/// </summary>
internal sealed class DocumentContext2
{
    private readonly List<FontNameEntry> fonts = new List<FontNameEntry>();

    /// <summary>The count of fonts.</summary>
    internal int unp()
    {
        return fonts.Count;
    }

    internal FontNameEntry this[int index]
    {
        get { return fonts[index]; }
    }

    /// <summary>The index of the font (names compare without case), added when it is new.</summary>
    internal int IndexOf(string name)
    {
        for (int i = 0; i < fonts.Count; i++)
        {
            if (string.Compare(fonts[i].xtg, name, true) == 0)
            {
                return i;
            }
        }
        fonts.Add(new FontNameEntry(name));
        return fonts.Count - 1;
    }
}

/// <summary>
/// One font of a DocumentContext2: its name (xtg).
/// </summary>
internal sealed class FontNameEntry
{
    internal string xtg;

    internal FontNameEntry(string name)
    {
        xtg = name;
    }
}
