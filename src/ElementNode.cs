/// <summary>
/// The footnotes of one section on a page (a child of the page's footnote area): they stack
/// below a short separator line.
/// </summary>
internal sealed class ElementNode : ContainerNodeBase
{
    /// <summary>Space the separator line takes above the notes.</summary>
    private const double SeparatorSpace = 6d;

    public ElementNode(ContainerNodeBase area) : base(area)
    {
    }

    /// <summary>
    /// Lays the notes out; the height is theirs plus the separator's (nothing without notes).
    /// </summary>
    public override ArrangeResult Arrange(ArrangeContext context)
    {
        ChainNode2 before = GetPrevious();
        double top = before == null ? 0d : before.GetBounds().GetBottom();
        double width = GetContainer().GetBounds().Width;
        SetBounds(new LayoutRect(0d, top + SeparatorSpace, width, 0d));
        foreach (ChainNode2 note in GetDirectChildren())
        {
            ArrangeResult result = note.Arrange(context);
            if (result == ArrangeResult.Changed || result == ArrangeResult.Aborted)
            {
                return result;
            }
        }
        ChainNode2 last = LastChild();
        SetBounds(new LayoutRect(0d, top + SeparatorSpace, width, last == null ? -SeparatorSpace : last.GetBounds().GetBottom()));
        return ArrangeResult.Continue;
    }

    /// <summary>
    /// The separator (a third of the width, half a point) and the notes.
    /// </summary>
    public override void Paint(Canvas canvas, PaintArgs args, Matrix2D transform)
    {
        if (!HasChildren())
        {
            return;
        }
        Matrix2D matrix = transform.Clone();
        matrix.Translate(GetBounds().Left, GetBounds().Top);
        BorderStyle pen = new BorderStyle(Color2.Black);
        pen.Width = 0.5d;
        canvas.Emit(new Point3[] { new Point3(0d, -SeparatorSpace / 2d), new Point3(GetBounds().Width / 3d, -SeparatorSpace / 2d) }, pen, null, matrix);
        base.Paint(canvas, args, matrix);
    }
}
