/// <summary>
/// The options of the PDF writer (this class): the version or PDF/A level (Mode), encryption
/// (Renderer), signature (Tuner), compression of streams (ShowGrid), tagging (IsEnabled), Unicode
/// and embedding of all fonts (IsLocked, IsReadOnly), the pages written (Padding = first page,
/// Divisions = page count, Weights = page indexes), the paginator's options (Options), and how
/// pictures are written (Layout, with Angle the JPEG quality).
/// </summary>
internal sealed partial class PlotSettings
{
    /// <summary>How pictures are written.</summary>
    internal enum PictureCompression
    {
        /// <summary>As they are: JPEG pictures as JPEG, others without loss.</summary>
        IT00 = 0,
        /// <summary>Every picture as a JPEG of the quality Angle gives.</summary>
        IT01 = 1,
    }

    private bool subsetFonts = true;

    /// <summary>True where embedded fonts hold only the glyphs used.</summary>
    public bool GetFontEmbedding()
    {
        return subsetFonts;
    }

    public void SetFontEmbedding(bool value)
    {
        subsetFonts = value;
    }

    /// <summary>
    /// True where copying text out of the file is not allowed (an encrypted file without the copy
    /// permission): its fonts get no map back to Unicode.
    /// </summary>
    public bool IsRestricted()
    {
        EncryptionSettings encryption = Renderer();
        return !IsAdvancedMode() && !string.IsNullOrEmpty(encryption.GetUserPassword()) && (encryption.GetPermissions() & EncryptionSettings.CopyPermission) == 0;
    }

    /// <summary>True where the fonts' map back to Unicode must be written (PDF/A asks for it).</summary>
    public bool IsForced()
    {
        return IsAdvancedMode();
    }
}
