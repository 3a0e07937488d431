using System;
using System.Globalization;
using System.Windows;
using System.Windows.Media;

/// <summary>
/// The metrics of an installed font face as WPF gives it: its typeface (family, weight, style)
/// and its glyph typeface (vertical metrics and advance widths, as fractions of the em).
/// </summary>
internal sealed class TypefaceEntry : FontMetrics
{
    private readonly Typeface typeface;
    private readonly GlyphTypeface glyphTypeface;

    public TypefaceEntry(Typeface typeface, GlyphTypeface glyphTypeface)
    {
        this.typeface = typeface;
        this.glyphTypeface = glyphTypeface;
    }

    public override string FamilyName()
    {
        return typeface.FontFamily.Source;
    }

    public override string StyledName()
    {
        string face;
        return glyphTypeface.FaceNames.TryGetValue(CultureInfo.GetCultureInfo("en-us"), out face) ? FamilyName() + " " + face : FamilyName();
    }

    public override double Ascent()
    {
        return glyphTypeface.Baseline;
    }

    public override double Descent()
    {
        return glyphTypeface.Baseline - glyphTypeface.Height;
    }

    public override double LineSpacing()
    {
        return typeface.FontFamily.LineSpacing;
    }

    public override bool IsItalic()
    {
        return typeface.Style == FontStyles.Italic;
    }

    public override bool IsBold()
    {
        return typeface.Weight == FontWeights.Bold;
    }

    public override int[] CharacterWidths(int code)
    {
        return new int[] { 0, GetCharacterWidth(code) };
    }

    public override int GetCharacterWidth(int code)
    {
        ushort glyph;
        return glyphTypeface.CharacterToGlyphMap.TryGetValue(code, out glyph) ? (int)(glyphTypeface.AdvanceWidths[glyph] * 1000) : 0;
    }
}
