using System;
using System.Drawing;

/// <summary>
/// A font program as the engine measures and draws with it: its family and style, its vertical
/// metrics as fractions of the em, and the width of each character in thousandths of the em.
/// </summary>
internal abstract class FontMetrics
{
    private Font font;

    public abstract string FamilyName();

    public abstract string StyledName();

    public abstract double Ascent();

    public abstract double Descent();

    public abstract double LineSpacing();

    public abstract bool IsItalic();

    public abstract bool IsBold();

    /// <summary>A pair whose second entry is the character's width.</summary>
    public abstract int[] CharacterWidths(int code);

    public abstract int GetCharacterWidth(int code);

    /// <summary>The glyphs that draw the character (the first one is used), or null where the font has none.</summary>
    public virtual int[] GetRange(int code)
    {
        return null;
    }

    /// <summary>Every character the font maps, as glyph → character.</summary>
    public virtual CharacterMap GetCharacterMap()
    {
        return new CharacterMap();
    }

    /// <summary>The font program's bytes, or null where the font cannot hand them out.</summary>
    public virtual byte[] GetRawData()
    {
        return null;
    }

    /// <summary>The PostScript name of the font (no spaces).</summary>
    public virtual string GetName()
    {
        return (StyledName() ?? FamilyName() ?? string.Empty).Replace(" ", string.Empty);
    }

    /// <summary>True where the font is to be embedded in documents written with it.</summary>
    public virtual bool GetEmbedding()
    {
        return GetRawData() != null;
    }

    /// <summary>True where the font's licence and program allow it to be embedded.</summary>
    public virtual bool CanEmbed()
    {
        return false;
    }

    /// <summary>True where text in the font cannot be written in a single-byte encoding (a symbol font).</summary>
    public virtual bool NeedsUnicode()
    {
        return false;
    }

    /// <summary>
    /// The box holding every glyph, in em fractions with y upwards: Left and Width across, Top the
    /// highest point and Height (negative) down to the lowest.
    /// </summary>
    public virtual LayoutRect GetBounds()
    {
        return new LayoutRect(0d, Ascent(), 1d, Descent() - Ascent());
    }

    /// <summary>The height of capital letters (em fraction).</summary>
    public virtual double GetCapHeight()
    {
        return Ascent() * 0.9d;
    }

    /// <summary>The thickness of vertical stems (in thousandths of the em).</summary>
    public virtual double GetStemV()
    {
        return IsBold() ? 140d : 80d;
    }

    /// <summary>The slant of the font, in thousands of degrees (counter-clockwise; italics lean right, so below 0).</summary>
    public virtual double GetItalicAngle()
    {
        return IsItalic() ? -0.012d : 0d;
    }

    /// <summary>Where the underline is drawn: its top, from the baseline (em fraction, below: negative).</summary>
    public virtual double GetUnderlinePosition()
    {
        return -0.1d;
    }

    public virtual double GetUnderlineThickness()
    {
        return 0.05d;
    }

    /// <summary>Where a strikethrough is drawn, above the baseline (em fraction).</summary>
    public virtual double GetStrikeoutPosition()
    {
        return 0.26d;
    }

    public virtual double GetStrikeoutThickness()
    {
        return 0.05d;
    }

    /// <summary>Makes the font ready for use; a font that is read on demand reads itself here.</summary>
    public virtual void __nba565e66bae363baa696e103()
    {
    }

    /// <summary>The GDI+ font of the family and style, one point high.</summary>
    public virtual Font GetFont()
    {
        if (font == null)
        {
            FontStyle style = (IsBold() ? FontStyle.Bold : FontStyle.Regular) | (IsItalic() ? FontStyle.Italic : FontStyle.Regular);
            font = new Font(FamilyName(), 1f, style, GraphicsUnit.Point);
        }
        return font;
    }
}
