/// <summary>
/// A shape anchored in a line that is placed apart from the text flow (AnchoredPopup): it takes no
/// width in its line, and its placement (PlacedBounds) is worked out from its anchor settings once
/// the line stands.
/// </summary>
internal abstract class FloatingNodeBase : IListItem
{
    private readonly LayoutFlags2 flags;

    /// <summary>The shape placed.</summary>
    protected readonly ShapeBase2 Content;

    /// <summary>Where the shape's origin is placed, in the line's coordinates; null until arranged.</summary>
    protected LayoutRect? PlacedBounds;

    protected FloatingNodeBase(ContainerNodeBase line, ShapeBase2 shape, LayoutFlags2 flags, ArrangeContext context)
        : base(line, shape.GetFormatting(), context.Position)
    {
        Content = shape;
        this.flags = flags;
    }

    public override TreeNode Source()
    {
        return Content;
    }

    /// <summary>What the content held where the shape was met (a list label, a page-dependent field).</summary>
    public LayoutFlags2 GetFlags()
    {
        return flags;
    }

    public override bool IsEmpty()
    {
        return true;
    }
}
