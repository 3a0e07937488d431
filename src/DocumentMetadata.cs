/// <summary>
/// The page setup of a section: the size of its pages and their margins (in points).
/// </summary>
internal sealed class DocumentMetadata
{
    private NodeGroup owner;
    private double pageWidth;
    private double pageHeight;
    private Padding margins;
    private double headerDistance;
    private double footerDistance;

    /// <summary>
    /// A Letter page (8.5 × 11 inches) with margins of one inch and headers and footers half an
    /// inch from the edge.
    /// </summary>
    public DocumentMetadata()
    {
        pageWidth = 612d;
        pageHeight = 792d;
        margins = new Padding(72d);
        headerDistance = 36d;
        footerDistance = 36d;
    }

    /// <summary>
    /// The section whose page setup this is, or null.
    /// </summary>
    public NodeGroup afem()
    {
        return owner;
    }

    internal void afem(NodeGroup value)
    {
        owner = value;
    }

    public double GetPageWidth()
    {
        return pageWidth;
    }

    public void SetPageWidth(double value)
    {
        pageWidth = value;
    }

    public double GetPageHeight()
    {
        return pageHeight;
    }

    public void SetPageHeight(double value)
    {
        pageHeight = value;
    }

    /// <summary>
    /// The distances from the page's edges to the text.
    /// </summary>
    public Padding ambx()
    {
        return margins;
    }

    public void SetPageMargins(Padding value)
    {
        margins = value;
    }

    public double GetHeaderDistance()
    {
        return headerDistance;
    }

    public void SetHeaderDistance(double value)
    {
        headerDistance = value;
    }

    public double GetFooterDistance()
    {
        return footerDistance;
    }

    public void SetFooterDistance(double value)
    {
        footerDistance = value;
    }

    /// <summary>
    /// A copy of the page setup, in no section.
    /// </summary>
    public DocumentMetadata amcf()
    {
        DocumentMetadata copy = new DocumentMetadata();
        copy.pageWidth = pageWidth;
        copy.pageHeight = pageHeight;
        copy.margins = margins;
        copy.headerDistance = headerDistance;
        copy.footerDistance = footerDistance;
        return copy;
    }
}
