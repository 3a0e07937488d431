using System.Collections.Generic;

/// <summary>
/// A hyperlink: inlines that lead to an address (or, when local, to a bookmark of the document).
/// </summary>
internal sealed class Comment : ContainerNode2, IChildContainer
{
    private readonly ChildElementCollection inlines;
    private ViewSettings format;
    private string address;
    private string toolTip;
    private string targetFrame;
    private bool local;

    public Comment(DocumentModel document, string address)
        : base(document)
    {
        inlines = new ChildElementCollection(this);
        this.address = address ?? string.Empty;
        SetFormat(new ViewSettings());
    }

    public Comment(DocumentModel document, string address, IEnumerable<ContainerNode2> content)
        : this(document, address)
    {
        foreach (ContainerNode2 inline in content)
            inlines.Add(inline);
    }

    /// <summary>
    /// A hyperlink whose text is the given display text.
    /// </summary>
    public Comment(DocumentModel document, string address, string displayText)
        : this(document, address)
    {
        if (!string.IsNullOrEmpty(displayText))
            inlines.Add(new Area(document, displayText));
    }

    public override ElementKind2 GetKind()
    {
        return ElementKind2.Comment;
    }

    /// <summary>
    /// The inlines the hyperlink shows.
    /// </summary>
    public ChildElementCollection aiot()
    {
        return inlines;
    }

    public string GetAddress()
    {
        return address;
    }

    public void mvi(string value)
    {
        address = value ?? string.Empty;
    }

    /// <summary>
    /// True where the address names a bookmark of this document.
    /// </summary>
    /// <summary>
    /// The page a local link's target (a bookmark) was laid out on; set by the layout, 0 before.
    /// </summary>
    public int PageNumber { get; set; }

    public bool IsLocal()
    {
        return local;
    }

    public void mvi(bool value)
    {
        local = value;
    }

    public string GetToolTip()
    {
        return toolTip;
    }

    public void mvj(string value)
    {
        toolTip = value;
    }

    /// <summary>
    /// The frame (window) the target opens in, or null.
    /// </summary>
    public string GetTargetFrame()
    {
        return targetFrame;
    }

    public void mvk(string value)
    {
        targetFrame = value;
    }

    /// <summary>
    /// True where the hyperlink leads nowhere.
    /// </summary>
    public bool HasNoTarget()
    {
        return string.IsNullOrEmpty(address);
    }

    /// <summary>
    /// The plain text of what the hyperlink shows.
    /// </summary>
    public string GetText()
    {
        return InlineContainerHelper.GetText(inlines);
    }

    public override ViewSettings GetFormatting()
    {
        return format;
    }

    public void SetFormat(ViewSettings value)
    {
        if (value == null)
            throw new System.ArgumentNullException();
        if (ReferenceEquals(value, format))
            return;
        if (format != null)
            format.tui((IQueryExecutor)null);
        value.tui(this);
        format = value;
    }

    IEnumerable<NodeCollection> IChildContainer.GetChildCollections()
    {
        return new NodeCollection[] { inlines };
    }

    private void CopyFieldsTo(Comment copy)
    {
        copy.toolTip = toolTip;
        copy.targetFrame = targetFrame;
        copy.local = local;
        copy.SetNote(GetNote());
    }

    protected override TreeNode CloneCore(bool deep)
    {
        Comment copy = new Comment(squ(), address);
        copy.SetFormat(format.alcc());
        CopyFieldsTo(copy);
        if (deep)
        {
            foreach (ContainerNode2 inline in inlines)
                copy.inlines.Add(inline.Clone(true));
        }
        return copy;
    }

    internal override TreeNode __ne5aa651c5b7af1a1f44d3cd4(CloneContext context, bool deep)
    {
        Comment copy = new Comment(context.jyn(), address);
        copy.SetFormat((ViewSettings)format.__n369c87a471c32213af35e42d(context));
        CopyFieldsTo(copy);
        if (deep)
        {
            foreach (ContainerNode2 inline in inlines)
                copy.inlines.Add((ContainerNode2)inline.__ne5aa651c5b7af1a1f44d3cd4(context, true));
        }
        return copy;
    }
}
