/// <summary>
/// The content of a table cell (TextNodeCollector.GetInnerContainer): its paragraphs and tables,
/// laid out within the cell's margins. Its height is the room the cell has; once laid out it is
/// that of the content.
/// </summary>
internal sealed class DetailNode : ContainerNodeBase
{
    private readonly Cell5 cell;

    public DetailNode(ContainerNodeBase container, Cell5 cell) : base(container)
    {
        this.cell = cell;
    }

    public override TreeNode Source()
    {
        return cell;
    }

    /// <summary>
    /// Lays the cell's blocks out; then the height shrinks to the content's.
    /// </summary>
    public override ArrangeResult Arrange(ArrangeContext context)
    {
        ClearChildren();
        ArrangeResult result = BlockFlow.Arrange(this, cell.GetChildren(), context);
        LayoutRect bounds = GetBounds();
        ChainNode2 last = LastChild();
        SetBounds(new LayoutRect(bounds.Left, bounds.Top, bounds.Width, last == null ? 0d : last.GetBounds().GetBottom()));
        return result;
    }

    public override void Paint(Canvas canvas, PaintArgs args, Matrix2D transform)
    {
        Matrix2D matrix = transform.Clone();
        matrix.Translate(GetBounds().Left, GetBounds().Top);
        base.Paint(canvas, args, matrix);
    }
}
