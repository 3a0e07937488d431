/*
 * Supplies font metrics for one GDI+ font family and style: ascent, descent and line spacing as
 * fractions of the em height, bold and italic flags, a styled name built from table strings, and
 * per-character widths. Widths are measured with one Graphics object shared by every instance,
 * which is created lazily on a 1x1 bitmap with point page units. Each instance keeps its own width
 * cache keyed by character code, and reads and fills it under a lock on that shared Graphics.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal sealed class FontMetricsAdapter : FontMetrics
{
    /// <summary>
    /// Maps a character code to its measured width (bounds width times 1000, truncated); it is read
    /// and written only inside the lock in GetCharacterWidth.
    /// </summary>
    private Dictionary<int, int> widthCache;
    private FontFamily fontFamily;
    private FontStyle fontStyle;
    public FontMetricsAdapter(FontFamily family, FontStyle style)
    {
        widthCache = new Dictionary<int, int>();
        fontFamily = family;
        fontStyle = style;
    }
    /// <summary>
    /// Created on the first width request and shared by all instances; it is also the lock object,
    /// so no two measurements run at once.
    /// </summary>
    private static Lazy<Graphics> measureGraphics = new Lazy<Graphics>(CreateMeasureGraphics);
    public override string FamilyName()
    {
        return fontFamily.Name;
    }
    public override string StyledName()
    {
        // The family name has one table substring removed before a suffix is added; a further
        // marker is appended only when the font is bold or italic, followed by the bold and/or
        // italic markers, and a closing string is always appended.
        var name = this.FamilyName().Replace(StringTable.GetString2(1267884061), string.Empty) +
            StringTable.GetString2(1267805522);
        if (this.IsBold() || this.IsItalic())
        {
            name += StringTable.GetString2(1267902425);
            if (this.IsBold())
            {
                name += StringTable.GetString2(1267805513);
            }
            if (this.IsItalic())
            {
                name += StringTable.GetString2(1267805510);
            }
        }
        name += StringTable.GetString2(1267805489);
        return name;
    }
    public override double Ascent()
    {
        // Cell ascent over em height gives a unitless ratio; for example an ascent of 1854 with an
        // em height of 2048 yields about 0.905.
        return (double)(fontFamily.GetCellAscent(fontStyle)) / (double)(fontFamily.GetEmHeight(fontStyle));
    }
    public override double Descent()
    {
        // Cell descent is negated, so the ratio comes out negative.
        return (double)(-fontFamily.GetCellDescent(fontStyle)) / fontFamily.GetEmHeight(fontStyle);
    }
    public override double LineSpacing()
    {
        return (double)fontFamily.GetLineSpacing(fontStyle) / (double)fontFamily.GetEmHeight(fontStyle);
    }
    public override bool IsItalic()
    {
        return (fontStyle & FontStyle.Italic) == FontStyle.Italic;
    }
    public override bool IsBold()
    {
        return (fontStyle & FontStyle.Bold) == FontStyle.Bold;
    }
    public override int[] CharacterWidths(int code)
    {
        // Returns a two-element array whose first slot is always zero and whose second slot is the
        // measured width.
        var widths = new int[] { 0, this.GetCharacterWidth(code) };
        return widths;
    }
    public override int GetCharacterWidth(int code)
    {
        var graphics = measureGraphics.Value;
        lock (graphics)
        {
            int width;
            // The cache is checked inside the lock, so each code is measured and added once;
            // Dictionary.Add would throw if the same code were added twice.
            if (widthCache.TryGetValue(code, out width))
            {
                return width;
            }
            // Code 32 is measured with a table string rather than the bare character; other codes
            // are cast to char, which keeps only their low 16 bits.
            var text = code == 32 ? StringTable.GetString2(1267864029) : ((char)code).ToString();
            var format = StringFormat.GenericTypographic;
            // Only the range covering the first character is measured, so the region holds that
            // one glyph.
            format.SetMeasurableCharacterRanges(
                new CharacterRange[] { new CharacterRange(0, 1) }
            );
            var regions = graphics.MeasureCharacterRanges(text, GetFont()
                , (RectangleF)new Rectangle(0, 0, 1000,
                1000), format);
            var bounds = regions[0].GetBounds(graphics);
            // Scaling by 1000 and truncating keeps three decimal places as an integer; for example
            // a bounds width of 0.5234 becomes 523.
            width = (int)(bounds.Width * 1000);
            widthCache.Add(code, width);
            return width;
        }
    }

    private static Graphics CreateMeasureGraphics()
    {
        var bitmap = new Bitmap(1, 1);
        // These resolution and page-unit settings fix the units in which MeasureCharacterRanges
        // reports bounds.
        bitmap.SetResolution(1000, 1000);
        var graphics = Graphics.FromImage(bitmap);
        graphics.PageUnit = GraphicsUnit.Point;
        return graphics;
    }
}
