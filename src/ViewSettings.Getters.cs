using System;

/// <summary>
/// The getters of the character format that ViewSettings.cs lacks: each gives the value in effect
/// (set here, in the style or inherited through the owner), or the value Word uses where none is
/// set anywhere.
/// </summary>
internal sealed partial class ViewSettings
{
    /// <summary>Text colour; automatic where none is set.</summary>
    public Color2 albv()
    {
        return this.tui(new PropertyResolver<Color2?>(ViewSettings.ResolveForeColor), Array.Empty<object>()).GetValueOrDefault(Color2.Auto);
    }

    /// <summary>Border around the text; none where none is set.</summary>
    public Alignment4 albw()
    {
        return this.tui(new PropertyResolver<Alignment4?>(ViewSettings.ResolveAlignment), Array.Empty<object>()).GetValueOrDefault(Alignment4.Empty);
    }

    /// <summary>Highlight colour; empty (no highlight) where none is set.</summary>
    public Color2 alcd()
    {
        return this.tui(new PropertyResolver<Color2?>(ViewSettings.ResolveHighlightColor), Array.Empty<object>()).GetValueOrDefault(Color2.Empty);
    }

    /// <summary>Font of ASCII text; empty where none is set.</summary>
    public string albx()
    {
        return this.tui(new PropertyResolver<string>(ViewSettings.ResolveAsciiFont), Array.Empty<object>()) ?? string.Empty;
    }

    /// <summary>Font of East Asian text.</summary>
    public string alce()
    {
        return this.tui(new PropertyResolver<string>(ViewSettings.ResolveEastAsiaFont), Array.Empty<object>()) ?? string.Empty;
    }

    /// <summary>Font of complex-script text.</summary>
    public string alcg()
    {
        return this.tui(new PropertyResolver<string>(ViewSettings.ResolveComplexFont), Array.Empty<object>()) ?? string.Empty;
    }

    /// <summary>Font of high-ANSI text.</summary>
    public string aakv()
    {
        return this.tui(new PropertyResolver<string>(ViewSettings.ResolveHighAnsiFont), Array.Empty<object>()) ?? string.Empty;
    }

    /// <summary>Theme font.</summary>
    internal ThemeKind alby()
    {
        return this.tui(new PropertyResolver<ThemeKind?>(ViewSettings.ResolveTheme), Array.Empty<object>()).GetValueOrDefault(ThemeKind.Default);
    }

    /// <summary>Shading colour; empty where none is set.</summary>
    public Color2 alch()
    {
        return this.tui(new PropertyResolver<Color2?>(ViewSettings.ResolveShadingColor), Array.Empty<object>()).GetValueOrDefault(Color2.Empty);
    }

    /// <summary>Size in points; 10 where none is set.</summary>
    public double albz()
    {
        return this.tui(new PropertyResolver<double?>(ViewSettings.ResolveFontSize), Array.Empty<object>()).GetValueOrDefault(10d);
    }

    /// <summary>Spacing between characters in points.</summary>
    public double alcf()
    {
        return this.tui(new PropertyResolver<double?>(ViewSettings.ResolveSpacing), Array.Empty<object>()).GetValueOrDefault(0d);
    }

    /// <summary>Raised or lowered position in half points.</summary>
    public int alca()
    {
        return this.tui(new PropertyResolver<int?>(ViewSettings.ResolvePosition), Array.Empty<object>()).GetValueOrDefault(0);
    }

    /// <summary>Size in points, as the layout builder and the RTF reader set it; 10 where none is set.</summary>
    public double alci()
    {
        return this.tui(new PropertyResolver<double?>(ViewSettings.ResolveScale), Array.Empty<object>()).GetValueOrDefault(10d);
    }

    /// <summary>Size in points from which the text is kerned; 0 (no kerning) where none is set.</summary>
    public double alck()
    {
        return this.tui(new PropertyResolver<double?>(ViewSettings.ResolveKerning), Array.Empty<object>()).GetValueOrDefault(0d);
    }

    /// <summary>Underline colour; automatic where none is set.</summary>
    public Color2 alcl()
    {
        return this.tui(new PropertyResolver<Color2?>(ViewSettings.ResolveUnderlineColor), Array.Empty<object>()).GetValueOrDefault(Color2.Auto);
    }

    /// <summary>Underline; none where none is set.</summary>
    public FontHint alcb()
    {
        return this.tui(new PropertyResolver<FontHint?>(ViewSettings.ResolveFontHint), Array.Empty<object>()).GetValueOrDefault(FontHint.None);
    }
}
