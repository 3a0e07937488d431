using System.Collections.Generic;

/// <summary>
/// A workbook's drawing group (what its MSODRAWINGGROUP record holds): the table of drawings and
/// their shape ids (DrawingIdTable), the pictures (BlipStore), and the font table the drawings'
/// text runs refer to, with the number of runs that use each font.
/// </summary>
internal sealed class Host3
{
    private readonly DrawingIdTable drawings = new DrawingIdTable();

    private readonly BlipStore pictures = new BlipStore();

    private readonly ContextMap fonts;

    private readonly Dictionary<int, int> fontUses = new Dictionary<int, int>();

    public Host3(ContextMap fonts)
    {
        this.fonts = fonts;
    }

    /// <summary>The table of drawings and shape ids.</summary>
    public DrawingIdTable ahxs()
    {
        return drawings;
    }

    /// <summary>The pictures.</summary>
    public BlipStore ahxt()
    {
        return pictures;
    }

    /// <summary>A drawing is gone: its entry leaves the table.</summary>
    public void jqa(ushort drawing)
    {
        drawings.RemoveEntry(drawing);
    }

    /// <summary>One more text run uses font.</summary>
    public void jqa(int font)
    {
        int uses;
        fontUses.TryGetValue(font, out uses);
        fontUses[font] = uses + 1;
    }

    /// <summary>How many text runs of the drawings use font.</summary>
    public int GetFontUses(int font)
    {
        int uses;
        return fontUses.TryGetValue(font, out uses) ? uses : 0;
    }

    /// <summary>The number a font is written under in records.</summary>
    public int ahxw(int font)
    {
        return fonts.ahuq(font);
    }
}
