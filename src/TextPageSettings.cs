using System.Drawing;

/// <summary>
/// The settings of a text-to-PDF rendering: the font and its size and colour, the header and
/// footer texts (with page fields), their distance from the page edge and alignment, the widths
/// measured for them, and the licence code the renderer checks.
/// </summary>
internal sealed class TextPageSettings
{
    internal int[] LicenseCode;
    internal string Header = string.Empty;
    internal string Footer = string.Empty;
    internal float? EdgeOffset = 20f;
    internal float FontSize = 10f;
    internal TextAlignment Alignment = new TextAlignment(1);
    internal float HeaderWidth;
    internal float FooterWidth;
    internal Color Color = Color.Black;
    internal TextFont Font = new TextFont("Courier");
}

/// <summary>
/// A horizontal alignment by code: 1 left, 2 centre, 3 right.
/// </summary>
internal sealed class TextAlignment
{
    internal readonly int Code;

    internal TextAlignment(int code)
    {
        Code = code;
    }
}

/// <summary>
/// A standard PDF font by name, and its font dictionary.
/// </summary>
internal sealed class TextFont
{
    internal readonly string Name;

    internal TextFont(string name)
    {
        Name = name;
    }

    /// <summary>The font dictionary of the font (a standard Type 1 font, WinAnsi encoded).</summary>
    internal string Definition
    {
        get { return "<< /Type /Font /Subtype /Type1 /BaseFont /" + Name + " /Encoding /WinAnsiEncoding >>"; }
    }
}
