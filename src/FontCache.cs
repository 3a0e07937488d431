using System.Collections.Generic;

/// <summary>
/// Measures text in the standard PDF fonts from the glyph width tables (thousandths of the font
/// size), keeping each font's widths once read.
/// </summary>
internal sealed class FontCache
{
    private readonly GlyphWidthTable widths = new GlyphWidthTable();
    private readonly Dictionary<string, Dictionary<char, int>> cache = new Dictionary<string, Dictionary<char, int>>();

    /// <summary>The width of text in points at size.</summary>
    internal float Measure(string text, string fontName, float size)
    {
        Dictionary<char, int> known;
        if (!cache.TryGetValue(fontName, out known))
        {
            known = new Dictionary<char, int>();
            cache[fontName] = known;
        }
        int total = 0;
        foreach (char c in text)
        {
            int width;
            if (!known.TryGetValue(c, out width))
            {
                width = Width(c, fontName);
                known[c] = width;
            }
            total += width;
        }
        return total * size / 1000f;
    }

    private int Width(char c, string fontName)
    {
        if (fontName.StartsWith("Helvetica-Bold"))
        {
            return widths.GetLatinWidthTableB(c);
        }
        if (fontName.StartsWith("Helvetica"))
        {
            return widths.GetLatinWidthTableA(c);
        }
        if (fontName.StartsWith("Times"))
        {
            return widths.GetLatinWidthTableE(c);
        }
        if (fontName.StartsWith("Symbol"))
        {
            return widths.GetSymbolWidth(c);
        }
        return widths.GetUniformWidth(c);
    }
}
