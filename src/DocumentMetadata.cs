/// <summary>
/// The page setup of a section: the size of its pages and their margins (in points).
/// </summary>
internal sealed class DocumentMetadata
{
    private NodeGroup owner;
    private double pageWidth;
    private double pageHeight;
    private PageMargins margins;
    private PageVerticalAlign orientation;
    private SectionBreak sectionStart;
    private TableGrid columns;
    private BulletKind numberStyle = BulletKind.Decimal;

    /// <summary>
    /// A Letter page (8.5 × 11 inches) with margins of one inch and headers and footers half an
    /// inch from the edge.
    /// </summary>
    public DocumentMetadata()
    {
        pageWidth = 612d;
        pageHeight = 792d;
        margins = new PageMargins(72d, 72d, 72d, 72d, 36d, 36d);
        orientation = PageVerticalAlign.Portrait;
        sectionStart = SectionBreak.NewPage;
        columns = new TableGrid(1);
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
    public PageMargins ambx()
    {
        return margins;
    }

    public void SetPageMargins(PageMargins value)
    {
        margins = value;
    }

    public double GetHeaderDistance()
    {
        return margins.GetHeaderDistance();
    }

    public void SetHeaderDistance(double value)
    {
        margins.SetHeaderDistance(value);
    }

    public double GetFooterDistance()
    {
        return margins.GetFooterDistance();
    }

    public void SetFooterDistance(double value)
    {
        margins.SetFooterDistance(value);
    }

    public PageVerticalAlign GetPageOrientation()
    {
        return orientation;
    }

    public void SetOrientation(PageVerticalAlign value)
    {
        orientation = value;
    }

    /// <summary>The paper the page size stands for.</summary>
    public PaperFormat GetPaperSize()
    {
        return PageMargins.FindPaper(pageWidth, pageHeight);
    }

    /// <summary>How the section starts (a new page where not set).</summary>
    public SectionBreak GetSectionStart()
    {
        return sectionStart;
    }

    public void SetSectionStart(SectionBreak value)
    {
        sectionStart = value;
    }

    /// <summary>The text columns of the section.</summary>
    public TableGrid GetColumns()
    {
        return columns;
    }

    public void Apply(TableGrid value)
    {
        columns = value;
    }

    /// <summary>How the section's pages are numbered (PAGE fields).</summary>
    public BulletKind GetNumberStyle()
    {
        return numberStyle;
    }

    public void SetNumberStyle(BulletKind value)
    {
        numberStyle = value;
    }

    /// <summary>The bottom of the text area, which a laid-out page may move.</summary>
    public Cursor GetCursor()
    {
        return new Cursor(margins);
    }

    /// <summary>
    /// A copy of the page setup, in no section.
    /// </summary>
    public DocumentMetadata amcf()
    {
        DocumentMetadata copy = new DocumentMetadata();
        copy.pageWidth = pageWidth;
        copy.pageHeight = pageHeight;
        copy.margins = margins.Clone();
        copy.orientation = orientation;
        copy.sectionStart = sectionStart;
        copy.numberStyle = numberStyle;
        copy.columns = new TableGrid(columns.Count);
        copy.columns.SetAutoWidth(columns.GetAutoWidth());
        for (int i = 0; i < columns.Count; i++)
        {
            copy.columns[i].Width = columns[i].Width;
            copy.columns[i].SetSpacing(columns[i].GetSpacing());
        }
        return copy;
    }
}
