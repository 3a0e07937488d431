/// <summary>
/// A footnote laid out at the foot of a page: its paragraphs, one below the other, in the width of
/// the text area. The entry holds the note and the page and section it was counted on.
/// </summary>
internal sealed class SequenceFieldNode : ContainerNodeBase
{
    private readonly SequenceEntry entry;

    public SequenceFieldNode(ElementNode area, SequenceEntry entry) : base(area)
    {
        this.entry = entry;
    }

    public SequenceEntry GetEntry()
    {
        return entry;
    }

    public override TreeNode Source()
    {
        return entry.Field;
    }

    /// <summary>
    /// True where the note ends here (it is not carried on to a later page).
    /// </summary>
    public bool IsTerminal()
    {
        return !IsContinued;
    }

    /// <summary>
    /// Lays the note's blocks out below the note before it, as high as they need.
    /// </summary>
    public override ArrangeResult Arrange(ArrangeContext context)
    {
        ChainNode2 before = GetPrevious();
        double top = before == null ? 0d : before.GetBounds().GetBottom();
        LayoutRect area = GetContainer().GetBounds();
        SetBounds(new LayoutRect(0d, top, area.Width, double.MaxValue / 4d));
        ArrangeContext noteContext = context.Clone();
        noteContext.UnboundedHeight = true;
        noteContext.PaginateBlocks = false;
        noteContext.Frame = this;
        ArrangeResult result = BlockFlow.Arrange(this, entry.Field.albj(), noteContext);
        ChainNode2 last = LastChild();
        SetBounds(new LayoutRect(0d, top, area.Width, last == null ? 0d : last.GetBounds().GetBottom()));
        return result;
    }

    public override void Paint(Canvas canvas, PaintArgs args, Matrix2D transform)
    {
        Matrix2D matrix = transform.Clone();
        matrix.Translate(GetBounds().Left, GetBounds().Top);
        base.Paint(canvas, args, matrix);
    }
}
