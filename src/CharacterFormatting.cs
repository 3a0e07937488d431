/// <summary>
/// The values of a character format (ViewSettings): each is null where the format does not set
/// it. Resolve fills all of them (and the bound fonts imr…imu) with the values in effect.
/// </summary>
internal sealed class CharacterFormatting : StateNode
{
    /// <summary>Bold.</summary>
    internal bool? ilp;
    /// <summary>Text colour.</summary>
    internal Color2? ilq;
    /// <summary>Italic.</summary>
    internal bool? ilr;
    /// <summary>Border around the text.</summary>
    internal Alignment4? ils;
    /// <summary>Strikethrough.</summary>
    internal bool? ilt;
    /// <summary>Highlight colour.</summary>
    internal Color2? ilu;
    /// <summary>Font for ASCII characters.</summary>
    internal string ilv;
    /// <summary>Font for high-ANSI characters.</summary>
    internal string ilw;
    /// <summary>Font for East Asian characters.</summary>
    internal string ilx;
    /// <summary>Font for complex-script characters.</summary>
    internal string ily;
    /// <summary>Theme font.</summary>
    internal ThemeKind? ilz;
    /// <summary>Hidden.</summary>
    internal bool? ima;
    /// <summary>Shading colour.</summary>
    internal Color2? imb;
    /// <summary>Outline.</summary>
    internal bool? imc;
    /// <summary>What SetFontSize sets (0 to 1638).</summary>
    internal double? imd;
    /// <summary>Language (culture name).</summary>
    internal string ime;
    /// <summary>Spacing between characters in points.</summary>
    internal double? imf;
    /// <summary>Right to left.</summary>
    internal bool? img;
    /// <summary>Small capitals.</summary>
    internal bool? imh;
    /// <summary>Raised (positive) or lowered position in half points.</summary>
    internal int? imi;
    /// <summary>Size in points (the layout builder and the RTF reader set it here).</summary>
    internal double? imj;
    /// <summary>All capitals.</summary>
    internal bool? imk;
    /// <summary>Kerning from this size in points.</summary>
    internal double? iml;
    /// <summary>Double strikethrough.</summary>
    internal bool? imm;
    /// <summary>Superscript.</summary>
    internal bool? imn;
    /// <summary>Subscript.</summary>
    internal bool? imo;
    /// <summary>Underline colour.</summary>
    internal Color2? imp;
    /// <summary>Underline.</summary>
    internal FontHint? imq;
    /// <summary>The fonts bound for ASCII, high-ANSI, East Asian and complex-script text.</summary>
    internal FontMetrics imr;
    internal FontMetrics ims;
    internal FontMetrics imt;
    internal FontMetrics imu;

    /// <summary>
    /// A private copy with the same values.
    /// </summary>
    internal CharacterFormatting imv()
    {
        return (CharacterFormatting)CopyState();
    }
}
