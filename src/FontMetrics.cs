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
