using System;
using System.Collections.Generic;
using UglyToad.PdfPig.Fonts.AdobeFontMetrics;
using UglyToad.PdfPig.Fonts.Standard14Fonts;

/// <summary>
/// A simple Type 1 font (the standard 14 among them): one byte a character, its encoding (the
/// standard encoding where it names none) and ToUnicode map, its widths, and an installed font
/// that stands in for its program.
/// </summary>
internal class PlainFont : FontGlyphMap
{
    public PlainFont(Host host) : base(host)
    {
        ReadCharacters();
        ApplyMetrics(FallbackDictionary, 0.001f);
        ReadWidths(0.001f);
        ReadStandardMetrics();
        Program = FontSearchPaths.FindInstalled(CleanName, IsBold, IsItalic, IsSerif, IsFixedPitch);
    }

    /// <summary>
    /// A standard 14 font that gives no widths takes them, its weight and its slant from the
    /// font's Adobe metrics, which PdfPig holds.
    /// </summary>
    private void ReadStandardMetrics()
    {
        if (WidthCache.Count > 0 || !Standard14.IsFontInStandard14(RawName))
        {
            return;
        }
        AdobeFontMetrics metrics = Standard14.GetAdobeFontMetrics(RawName);
        Dictionary<int, float> widths = new Dictionary<int, float>();
        foreach (AdobeFontMetricsIndividualCharacterMetric metric in metrics.CharacterMetrics.Values)
        {
            int[] values = CodeMapping.FromGlyphName(metric.Name);
            if (values != null && values.Length == 1) widths[values[0]] = (float)metric.Width.X / 1000f;
        }
        foreach (int code in CharMap.GetKeys())
        {
            float width;
            if (widths.TryGetValue(CharMap[code], out width)) WidthCache[code] = width;
        }
        IsBold |= metrics.Weight == "Bold";
        IsItalic |= metrics.ItalicAngle != 0;
        Ascent = (float)metrics.Ascender / 1000f;
        Descent = (float)metrics.Descender / 1000f;
        CapHeight = (float)metrics.CapHeight / 1000f;
    }

    protected virtual void ReadCharacters()
    {
        if (!LoadFeatures())
        {
            ReadEncoding(null);
        }
        LoadLookupTable();
    }
}

/// <summary>
/// A simple TrueType font. Without an encoding its codes are taken as they stand, as the
/// font's own table gives them, not by the standard encoding.
/// </summary>
internal sealed class EmbeddedFont : PlainFont
{
    public EmbeddedFont(Host host) : base(host)
    {
    }

    protected override void ReadCharacters()
    {
        if (!LoadFeatures())
        {
            for (int code = 0; code < 256; code++) CharMap[code] = code;
        }
        LoadLookupTable();
    }
}

/// <summary>
/// A Type 3 font, whose glyphs are content streams. Its characters come from its encoding and
/// are drawn with an installed font; its widths are scaled by its font matrix.
/// </summary>
internal sealed class Type3Font : FontGlyphMap
{
    public Type3Font(Host host, DocumentModel document, RenderOptions options) : base(host)
    {
        if (!LoadFeatures())
        {
            ReadEncoding(null);
        }
        LoadLookupTable();
        ArrayObject matrix = host.GetArray(ColorTables.FontMatrix);
        float scale = matrix != null && matrix.Count() >= 4 ? Math.Abs(matrix.GetNumber(0).FloatValue()) : 0.001f;
        ApplyMetrics(FallbackDictionary, scale);
        ReadWidths(scale);
        Program = FontSearchPaths.FindInstalled(CleanName, IsBold, IsItalic, IsSerif, IsFixedPitch);
    }
}
