using System;

/// <summary>Where an HTML output is split into pages.</summary>
[Flags]
internal enum PageFlags
{
    None = 0,
    PageBreak = 1,
    ColumnBreak = 2,
    Heading = 4,
}

/// <summary>Which headers and footers a page of HTML output is framed by.</summary>
internal enum PageLayout
{
    /// <summary>None: the body alone.</summary>
    None,
    /// <summary>The default header and footer on every page.</summary>
    EachPage,
    /// <summary>The first-page header and footer.</summary>
    FirstPage,
    /// <summary>The header before the first section and the footer after the last.</summary>
    DocumentStartEnd,
}

/// <summary>
/// The options of the HTML writer: where to split the output into pages (with an index page),
/// the headers and footers of each page, and how lists are written.
/// </summary>
internal sealed class ExportOptions3 : ExportOptions2
{
    private PageFlags splitFlags = PageFlags.None;
    private bool createIndex;
    private int maxHeadingLevel = 1;
    private LayoutMode listMode = LayoutMode.Auto;
    private PageLayout pageLayout = PageLayout.None;
    private IVisitor savingCallback;

    public PageFlags GetSplitFlags() { return splitFlags; }
    public void SetSplitFlags(PageFlags value) { splitFlags = value; }

    /// <summary>Whether split pages get an index page with a link to each.</summary>
    public bool GetCreateIndex() { return createIndex; }
    public void SetCreateIndex(bool value) { createIndex = value; }

    /// <summary>The deepest heading level that starts a page where headings split.</summary>
    public int GetMaxHeadingLevel() { return maxHeadingLevel; }
    public void SetMaxHeadingLevel(int value) { maxHeadingLevel = value; }

    public LayoutMode GetListMode() { return listMode; }
    public void SetListMode(LayoutMode value) { listMode = value; }

    public PageLayout GetPageLayout() { return pageLayout; }
    public void SetPageLayout(PageLayout value) { pageLayout = value; }

    /// <summary>Handed each page file before it is written; may rename it or give a stream.</summary>
    public IVisitor GetSavingCallback() { return savingCallback; }
    public void SetSavingCallback(IVisitor value) { savingCallback = value; }

    internal override DocumentWriterBase CreateNode()
    {
        return new HtmlExporter();
    }

    public override string Label()
    {
        return "text/html";
    }
}
