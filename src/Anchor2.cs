/// <summary>
/// A positional tab: the text after it starts at a fixed place of the line (its left, centre or
/// right), whatever the tab stops.
/// </summary>
internal sealed class Anchor2 : ContainerNode2
{
    private readonly Alignment3 alignment;
    private ViewSettings format;
    private AnchorKind relativeTo;
    private LeaderKind leader;

    public Anchor2(DocumentModel document, Alignment3 alignment)
        : base(document)
    {
        this.alignment = alignment;
        SetFormat(new ViewSettings());
    }

    public override ElementKind2 GetKind()
    {
        return ElementKind2.PositionalTab;
    }

    public Alignment3 GetAlignment()
    {
        return alignment;
    }

    /// <summary>What the tab's place is measured in: the margins (Left) or the indents (Container).</summary>
    public AnchorKind GetRelativeTo()
    {
        return relativeTo;
    }

    public void SetRelativeTo(AnchorKind value)
    {
        relativeTo = value;
    }

    /// <summary>The character the gap before the tab's place is filled with.</summary>
    public LeaderKind GetLeader()
    {
        return leader;
    }

    public void SetLeader(LeaderKind value)
    {
        leader = value;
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

    protected override TreeNode CloneCore(bool deep)
    {
        Anchor2 copy = new Anchor2(squ(), alignment);
        copy.relativeTo = relativeTo;
        copy.leader = leader;
        copy.SetFormat(format.alcc());
        return copy;
    }

    internal override TreeNode __ne5aa651c5b7af1a1f44d3cd4(CloneContext context, bool deep)
    {
        Anchor2 copy = new Anchor2(context.jyn(), alignment);
        copy.relativeTo = relativeTo;
        copy.leader = leader;
        copy.SetFormat((ViewSettings)format.__n369c87a471c32213af35e42d(context));
        return copy;
    }
}
