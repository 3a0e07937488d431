/// <summary>
/// What a layout node needs while it draws itself: the document, the drawing options and, for a
/// page, the page and its section.
/// </summary>
internal sealed class PaintArgs
{
    public DocumentModel Document;

    public BuildOptions Options;

    public XmlElement2 Page;

    public NodeGroup Section;
}
