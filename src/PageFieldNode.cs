/// <summary>
/// The mark that ends a paragraph in its last line: it takes the paragraph mark's format, so an
/// empty paragraph (or a line of only this mark) gets the height of that font.
/// </summary>
internal sealed class PageFieldNode : IListItem
{
    private readonly ElementGroup paragraph;

    public PageFieldNode(ContainerNodeBase line, ElementGroup paragraph)
        : base(line, paragraph.akfz(), 0)
    {
        this.paragraph = paragraph;
    }

    public override TreeNode Source()
    {
        return paragraph;
    }

    public override bool IsParagraphMark()
    {
        return true;
    }

    public override bool IsEmpty()
    {
        return true;
    }

    /// <summary>
    /// Sits after the last item of the line, taking no width.
    /// </summary>
    public override ArrangeResult Arrange(ArrangeContext context)
    {
        BindingHelper metrics = GetMetrics();
        SetBounds(new LayoutRect(GetStart(), -metrics.Ascent, 0d, metrics.Ascent - metrics.Descent));
        return ArrangeResult.LineEnd;
    }

    /// <summary>
    /// The paragraph mark is a formatting mark: nothing shows.
    /// </summary>
    public override void Paint(Canvas canvas, PaintArgs args, Matrix2D transform)
    {
    }
}
