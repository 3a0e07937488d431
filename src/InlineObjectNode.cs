/// <summary>
/// A shape or picture laid out in the line like a character: it stands on the baseline and is as
/// wide and as high as the shape.
/// </summary>
internal sealed class InlineObjectNode : IListItem
{
    private readonly ShapeBase2 shape;

    public InlineObjectNode(ContainerNodeBase line, ShapeBase2 shape, ArrangeContext context)
        : base(line, shape.GetFormatting(), context.Position)
    {
        this.shape = shape;
    }

    public override TreeNode Source()
    {
        return shape;
    }

    public override ArrangeResult Arrange(ArrangeContext context)
    {
        Size2 size = shape.GetLayout().GetSize();
        double left = GetStart();
        SetBounds(new LayoutRect(left, -size.Height, size.Width, size.Height));
        if (!context.UnlimitedWidth && left + size.Width > GetAvailableWidth())
        {
            return ArrangeResult.Overflow;
        }
        return ArrangeResult.Continue;
    }

    /// <summary>
    /// Draws the shape with its bottom on the baseline (raised or lowered by the format).
    /// </summary>
    public override void Paint(Canvas canvas, PaintArgs args, Matrix2D transform)
    {
        LayoutRect bounds = GetBounds();
        Matrix2D matrix = transform.Clone();
        matrix.Translate(bounds.Left, GetBaseline() - GetOffset() - bounds.Height);
        shape.Render(canvas, args, new Size2(bounds.Width, bounds.Height), matrix);
    }
}
