/// <summary>
/// A font bound to text: the font program, the size it is set at and its vertical metrics at that
/// size (points), and where the text's baseline is raised or lowered.
/// </summary>
internal sealed class BindingHelper
{
    public FontMetrics Font;
    public double FontSize;
    public double Ascent;
    public double Descent;
    public double LineGap;
    public double BaselineShift;

    /// <summary>The height of a line of the font: from its ascent to its (negative) descent.</summary>
    public double LineHeight
    {
        get { return Ascent - Descent; }
    }

    public BindingHelper(FontMetrics font, double fontSize, double baselineShift)
    {
        Font = font;
        FontSize = fontSize;
        BaselineShift = baselineShift;
        if (font != null)
        {
            Ascent = font.Ascent() * fontSize;
            Descent = font.Descent() * fontSize;
            LineGap = System.Math.Max(0d, font.LineSpacing() * fontSize - Ascent - Descent);
        }
    }

    /// <summary>
    /// The font of the family that a resolved character format is drawn with: the family in the
    /// format's bold and italic style, found among the document's fonts (near names too where
    /// fuzzy, the regular style where tryRegular and the style is missing); null where there are
    /// no fonts to search or none matches.
    /// </summary>
    internal static FontMetrics osi(string family, CharacterFormatting resolved, bool fuzzy, bool tryRegular, CombinationSearcher fonts)
    {
        if (fonts == null || string.IsNullOrEmpty(family))
            return null;
        bool bold = resolved.ilp.GetValueOrDefault();
        bool italic = resolved.ilr.GetValueOrDefault();
        return fonts.adbc(family, bold, italic, fuzzy, tryRegular, null);
    }
}
