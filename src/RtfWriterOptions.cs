/// <summary>
/// The options of the RTF writer: whether pictures, hyperlinks and headers and footers are
/// written, and whether the sections run on without a break between them.
/// </summary>
internal sealed class RtfWriterOptions : ExportOptions
{
    private bool keepImages = true;
    private bool keepHyperlinks = true;
    private bool keepHeaders = true;
    private bool continuous;

    public bool GetKeepImages() { return keepImages; }
    public void SetKeepImages(bool value) { keepImages = value; }

    /// <summary>Whether a hyperlink is written as a link; otherwise its text alone.</summary>
    public bool GetKeepHyperlinks() { return keepHyperlinks; }
    public void SetKeepHyperlinks(bool value) { keepHyperlinks = value; }

    public bool GetKeepHeaders() { return keepHeaders; }
    public void SetKeepHeaders(bool value) { keepHeaders = value; }

    /// <summary>Whether the sections and pages run together, with no break between them.</summary>
    public bool GetContinuous() { return continuous; }
    public void SetContinuous(bool value) { continuous = value; }

    internal override DocumentWriterBase CreateNode()
    {
        return new RtfDocumentWriter();
    }

    public override string Label()
    {
        return "application/rtf";
    }
}
