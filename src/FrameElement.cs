/// <summary>
/// A special character in a paragraph: a line, page or column break, a tab, a hyphen.
/// </summary>
internal sealed class FrameElement : ContainerNode2
{
    private readonly BreakKind2 kind;
    private ViewSettings format;
    private ChildElementCollection result;

    public FrameElement(DocumentModel document, BreakKind2 kind)
        : base(document)
    {
        this.kind = kind;
        adzv(new ViewSettings());
    }

    public override ElementKind2 GetKind()
    {
        return ElementKind2.Break;
    }

    public BreakKind2 GetBreakKind()
    {
        return kind;
    }

    /// <summary>
    /// The runs the character shows where it stands for text given at layout (a note's reference
    /// mark repeated in the note).
    /// </summary>
    public ChildElementCollection GetResult()
    {
        if (result == null)
        {
            result = new ChildElementCollection(this);
        }
        return result;
    }

    public override ViewSettings GetFormatting()
    {
        return format;
    }

    /// <summary>
    /// Gives the character the character format (the character becomes its owner).
    /// </summary>
    public void adzv(ViewSettings value)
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

    protected override TreeNode CloneCore(bool deep)
    {
        FrameElement copy = new FrameElement(squ(), kind);
        copy.adzv(format.alcc());
        copy.SetNote(GetNote());
        return copy;
    }

    internal override TreeNode __ne5aa651c5b7af1a1f44d3cd4(CloneContext context, bool deep)
    {
        FrameElement copy = new FrameElement(context.jyn(), kind);
        copy.adzv((ViewSettings)format.__n369c87a471c32213af35e42d(context));
        copy.SetNote(GetNote());
        return copy;
    }

    /// <summary>
    /// The break or tab laid out as a mark in the line.
    /// </summary>
    internal override ChainNode2 CreateView(ContainerNodeBase container, ArrangeContext context)
    {
        return new TrackLayout(container, this, context);
    }
}
