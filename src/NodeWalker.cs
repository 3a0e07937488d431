/// <summary>
/// A header or footer laid out on a page: its blocks, in the width of the text area, as high as
/// they need (a header grows downwards from the header distance, a footer upwards from the footer
/// distance).
/// </summary>
internal sealed class NodeWalker : Group
{
    private readonly BodyPart part;

    public NodeWalker(ContainerNodeBase page, BodyPart part) : base(page, part.akez())
    {
        this.part = part;
    }

    public override TreeNode Source()
    {
        return part;
    }

    /// <summary>
    /// Lays the blocks out without a page break; the height becomes theirs.
    /// </summary>
    public override ArrangeResult Arrange(ArrangeContext context)
    {
        ArrangeContext partContext = context.Clone();
        partContext.UnboundedHeight = true;
        partContext.PaginateBlocks = false;
        partContext.AllowPageBreaks = false;
        partContext.Frame = this;
        LayoutRect bounds = GetBounds();
        SetBounds(new LayoutRect(bounds.Left, bounds.Top, bounds.Width, double.MaxValue / 4d));
        ArrangeResult result = base.Arrange(partContext);
        ChainNode2 last = LastChild();
        SetBounds(new LayoutRect(bounds.Left, bounds.Top, bounds.Width, last == null ? 0d : last.GetBounds().GetBottom()));
        return result == ArrangeResult.Changed ? result : ArrangeResult.Continue;
    }
}
