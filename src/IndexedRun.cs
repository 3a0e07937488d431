/// <summary>
/// One character of a text run (Area) laid out in a line: the view that Area.CreateView gives for
/// the character at the layout position.
/// </summary>
internal sealed class IndexedRun : IListItem
{
    private readonly Area run;
    private readonly int index;
    private readonly int codePoint;

    public IndexedRun(ContainerNodeBase line, Area run, ArrangeContext context)
        : base(line, run.GetFormatting(), context.Position)
    {
        this.run = run;
        index = context.CharIndex;
        string text = run.GetText();
        // The layout steps past a surrogate pair as one code point and stands on its low half.
        if (index > 0 && char.IsLowSurrogate(text[index]) && char.IsHighSurrogate(text[index - 1]))
        {
            codePoint = CodePointConverter.ToCodePoint(text[index - 1], text[index]);
        }
        else
        {
            codePoint = text[index];
        }
    }

    public override TreeNode Source()
    {
        return run;
    }

    /// <summary>The character's place in the run's text.</summary>
    public int GetIndex()
    {
        return index;
    }

    protected override int GetCodePoint()
    {
        return codePoint;
    }

    public override bool IsSpace()
    {
        return CodePointConverter.IsSpace(codePoint);
    }

    public override bool IsBreakable()
    {
        return CodePointConverter.IsSpace(codePoint) || CodePointConverter.IsZeroWidthSpace(codePoint);
    }

    public override bool IsEmpty()
    {
        return CodePointConverter.IsZeroWidthSpace(codePoint) || CodePointConverter.IsMandatoryBreak(codePoint);
    }

    /// <summary>
    /// The glyph's advance, without the letter spacing after it.
    /// </summary>
    public override LayoutRect GetContentBounds()
    {
        LayoutRect bounds = GetBounds();
        double spacing = GetFormatting().imf.GetValueOrDefault();
        return new LayoutRect(bounds.Left, bounds.Top, System.Math.Max(0d, bounds.Width - spacing), bounds.Height);
    }

    /// <summary>
    /// Places the glyph after the item before it: its advance (in thousandths of the em, scaled to
    /// the size) plus the letter spacing. A glyph that reaches past the line's width overflows,
    /// unless it is white space (which may hang past the end) or the line has no width limit.
    /// </summary>
    public override ArrangeResult Arrange(ArrangeContext context)
    {
        BindingHelper metrics = GetMetrics();
        CharacterFormatting format = GetFormatting();
        double width = 0d;
        if (!IsEmpty() && metrics.Font != null)
        {
            int advance = metrics.Font.GetCharacterWidth(CodePointConverter.IsTab(codePoint) ? ' ' : codePoint);
            width = advance * metrics.FontSize / 1000d + format.imf.GetValueOrDefault();
        }
        double left = GetStart();
        SetBounds(new LayoutRect(left, -metrics.Ascent, width, metrics.Ascent - metrics.Descent));
        if (!context.UnlimitedWidth && !IsBreakable() && left + width > GetAvailableWidth())
        {
            return ArrangeResult.Overflow;
        }
        return ArrangeResult.Continue;
    }

    /// <summary>
    /// Draws the glyph on the line's baseline (raised or lowered by its format). Hidden text, and
    /// white space, draw nothing.
    /// </summary>
    public override void Paint(Canvas canvas, PaintArgs args, Matrix2D transform)
    {
        BindingHelper metrics = GetMetrics();
        if (IsBreakable() || IsEmpty() || metrics.Font == null || GetFormatting().ima.GetValueOrDefault() && (args.Options == null || !args.Options.ShowHidden()))
        {
            return;
        }
        LayoutRect bounds = GetBounds();
        double baseline = GetBaseline() - GetOffset() - metrics.BaselineShift;
        canvas.Emit(codePoint, GetFormatting(), metrics, new LayoutRect(bounds.Left, baseline, bounds.Width, bounds.Height), transform);
    }
}
