/// <summary>
/// The options of the Word writers (DOCX and RTF): whether pictures, hyperlinks and headers and
/// footers are written, and whether the sections run on with no break between them.
/// </summary>
internal abstract class WordExportOptions : ExportOptions
{
    private bool keepImages = true;
    private bool keepHyperlinks = true;
    private bool keepHeaders = true;
    private bool continuous;

    /// <summary>Whether pictures (and drawn shapes, written as pictures) are written.</summary>
    public bool GetKeepImages() { return keepImages; }
    public void SetKeepImages(bool value) { keepImages = value; }

    /// <summary>Whether a hyperlink is written as a link; where not, its text alone.</summary>
    public bool GetKeepHyperlinks() { return keepHyperlinks; }
    public void SetKeepHyperlinks(bool value) { keepHyperlinks = value; }

    /// <summary>Whether headers and footers are written.</summary>
    public bool GetKeepHeaders() { return keepHeaders; }
    public void SetKeepHeaders(bool value) { keepHeaders = value; }

    /// <summary>Whether each section follows the one before it with no page break.</summary>
    public bool GetContinuous() { return continuous; }
    public void SetContinuous(bool value) { continuous = value; }
}
