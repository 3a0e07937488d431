/// <summary>
/// Settings of a whole document (DocumentModel.alqp()): how its footnotes and endnotes are
/// numbered where a section does not say, and the separators drawn above them.
/// </summary>
internal sealed class DocumentSettings
{
    private readonly PageSetup footnotes = new PageSetup(BulletKind.Decimal);
    private readonly PageSetup endnotes = new PageSetup(BulletKind.LowerRoman);
    private readonly GroupList footnoteSeparator;
    private readonly GroupList footnoteContinuationSeparator;
    private readonly GroupList endnoteSeparator;
    private readonly GroupList endnoteContinuationSeparator;
    private int compatibilityVersion = 15;
    private bool compatibilityMode;
    private double defaultTabStop = 36d;
    private bool htmlAutoSpacing;

    internal DocumentSettings(DocumentModel document)
    {
        footnoteSeparator = new GroupList(document);
        footnoteContinuationSeparator = new GroupList(document);
        endnoteSeparator = new GroupList(document);
        endnoteContinuationSeparator = new GroupList(document);
    }

    /// <summary>Endnote numbering.</summary>
    public PageSetup alsl()
    {
        return endnotes;
    }

    /// <summary>Footnote numbering.</summary>
    public PageSetup alsq()
    {
        return footnotes;
    }

    /// <summary>The paragraphs that separate the footnotes from the text.</summary>
    public GroupList alsr()
    {
        return footnoteSeparator;
    }

    /// <summary>The separator of footnotes continued from the page before.</summary>
    public GroupList alsm()
    {
        return footnoteContinuationSeparator;
    }

    /// <summary>The paragraphs that separate the endnotes from the text.</summary>
    public GroupList alss()
    {
        return endnoteSeparator;
    }

    /// <summary>The separator of endnotes continued from the page before.</summary>
    public GroupList alsp()
    {
        return endnoteContinuationSeparator;
    }

    /// <summary>The Word version whose layout rules the document follows (15: Word 2013 and later).</summary>
    public int GetCompatibilityVersion()
    {
        return compatibilityVersion;
    }

    public void SetCompatibilityVersion(int value)
    {
        compatibilityVersion = value;
    }

    /// <summary>True where the document is kept in an earlier Word's compatibility mode.</summary>
    public bool IsCompatibilityMode()
    {
        return compatibilityMode;
    }

    public void SetCompatibilityMode(bool value)
    {
        compatibilityMode = value;
    }

    /// <summary>The distance between the default tab stops (points).</summary>
    public double GetDefaultTabStop()
    {
        return defaultTabStop;
    }

    public void SetDefaultTabStop(double value)
    {
        defaultTabStop = value > 0d ? value : 36d;
    }

    /// <summary>True where automatic paragraph spacing follows HTML (14 points) rather than Word (5).</summary>
    public bool UsesHtmlAutoSpacing()
    {
        return htmlAutoSpacing;
    }

    public void SetHtmlAutoSpacing(bool value)
    {
        htmlAutoSpacing = value;
    }
}
