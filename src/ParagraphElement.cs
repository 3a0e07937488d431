/// <summary>
/// The footnote area of a page: the footnotes whose references are laid out on the page, at the
/// foot of the text area.
/// </summary>
internal sealed class ParagraphElement : ContainerNode
{
    public ParagraphElement(ContainerNodeBase page) : base(page)
    {
    }

    /// <summary>The notes recorded on the page (GetPath).</summary>
    public System.Collections.Generic.IEnumerable<SequenceFieldNode> GetSequenceNodes(bool includeSelf)
    {
        return GetPath(includeSelf);
    }

    /// <summary>
    /// Lays the notes out in the area's width; the height is that of the notes (0 without any).
    /// </summary>
    public override ArrangeResult Arrange(ArrangeContext context)
    {
        LayoutRect bounds = GetBounds();
        double height = 0d;
        foreach (ChainNode2 part in GetDirectChildren())
        {
            ArrangeResult result = part.Arrange(context);
            if (result == ArrangeResult.Changed || result == ArrangeResult.Aborted)
            {
                return result;
            }
            height = System.Math.Max(height, part.GetBounds().GetBottom());
        }
        SetBounds(new LayoutRect(bounds.Left, bounds.Top, bounds.Width, height));
        return ArrangeResult.Continue;
    }

    public override void Paint(Canvas canvas, PaintArgs args, Matrix2D transform)
    {
        Matrix2D matrix = transform.Clone();
        matrix.Translate(GetBounds().Left, GetBounds().Top);
        base.Paint(canvas, args, matrix);
    }
}
