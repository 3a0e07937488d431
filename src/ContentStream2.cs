using System.Collections.Generic;

/// <summary>
/// The text of a shape: its paragraphs and tables and how they sit in the shape (inner margins,
/// direction, vertical place, wrapping, columns, overflow, whether the shape grows to fit).
/// </summary>
internal sealed class ContentStream2
{
    private readonly GroupList blocks;
    private Padding margins;
    private TextRenderMode direction;
    private LabelSide verticalPlace;
    private bool wrap;
    private int columns;
    private double columnSpacing;
    private TextOverflow overflow;
    private bool autoSize;

    /// <summary>
    /// Text with margins of 7.2 points left and right and 3.6 points above and below, wrapped, in
    /// one column, from the top.
    /// </summary>
    internal ContentStream2(Shape2 shape)
    {
        blocks = new GroupList(shape);
        margins = new Padding(7.2d, 3.6d, 7.2d, 3.6d);
        direction = TextRenderMode.Horizontal;
        verticalPlace = LabelSide.Top;
        wrap = true;
        columns = 1;
    }

    /// <summary>
    /// The paragraphs and tables of the shape.
    /// </summary>
    public GroupList alkf()
    {
        return blocks;
    }

    /// <summary>The inner margins.</summary>
    public Padding abib()
    {
        return margins;
    }

    public void abib(Padding value)
    {
        margins = value;
    }

    /// <summary>The direction of the text.</summary>
    public TextRenderMode aljz()
    {
        return direction;
    }

    public void abib(TextRenderMode value)
    {
        direction = value;
    }

    /// <summary>Where the text sits between top and bottom.</summary>
    public LabelSide alka()
    {
        return verticalPlace;
    }

    public void abib(LabelSide value)
    {
        verticalPlace = value;
    }

    /// <summary>True where the text wraps at the shape's edges.</summary>
    public bool alkb()
    {
        return wrap;
    }

    public void abib(bool value)
    {
        wrap = value;
    }

    /// <summary>The number of text columns.</summary>
    public int alkc()
    {
        return columns;
    }

    public void abib(int value)
    {
        if (value < 1)
            throw new System.ArgumentOutOfRangeException();
        columns = value;
    }

    /// <summary>The space between text columns in points.</summary>
    public double alkd()
    {
        return columnSpacing;
    }

    public void abib(double value)
    {
        columnSpacing = value;
    }

    /// <summary>What happens to text that does not fit.</summary>
    public TextOverflow alke()
    {
        return overflow;
    }

    public void abib(TextOverflow value)
    {
        overflow = value;
    }

    /// <summary>True where the shape grows to fit its text.</summary>
    public bool abic()
    {
        return autoSize;
    }

    public void abic(bool value)
    {
        autoSize = value;
    }

    /// <summary>
    /// Lays the shape's text out in a frame inside its margins (lines as long as the text where it
    /// does not wrap), placed at the top, middle or bottom of the shape; a shape that grows to fit
    /// its text gets the height it needs in size.
    /// </summary>
    internal Group abib(PaintArgs args, ref Size2 size)
    {
        Group frame = new Group(null, blocks);
        double width = System.Math.Max(0d, size.Width - margins.Left - margins.GetRight());
        frame.SetBounds(new LayoutRect(margins.Left, margins.Top, width, double.MaxValue / 4d));
        ArrangeContext context = new ArrangeContext();
        context.Document = args.Document ?? (blocks.GetOwner() != null ? blocks.GetOwner().squ() : null);
        context.Options = args.Options ?? new BuildOptions();
        if (args.Page == null && context.Options.UpdateFields())
        {
            // Page fields need a page: without one they keep their results.
            BuildOptions options = new BuildOptions();
            options.UpdateFields(false);
            context.Options = options;
        }
        context.Page = args.Page;
        context.Section = args.Section;
        context.UnboundedHeight = true;
        context.UnlimitedWidth = !wrap;
        context.AllowPageBreaks = false;
        frame.Arrange(context);
        ChainNode2 last = frame.LastChild();
        double height = last == null ? 0d : last.GetBounds().GetBottom();
        if (autoSize)
        {
            size = new Size2(size.Width, System.Math.Max(size.Height, height + margins.Top + margins.GetBottom()));
        }
        double room = size.Height - margins.Top - margins.GetBottom();
        double top = margins.Top;
        if (verticalPlace == LabelSide.Center)
        {
            top += (room - height) / 2d;
        }
        else if (verticalPlace == LabelSide.Bottom)
        {
            top += room - height;
        }
        frame.SetBounds(new LayoutRect(margins.Left, top, width, height));
        return frame;
    }

    /// <summary>
    /// Draws the text laid out by abib(args, ref size) in the shape's coordinates.
    /// </summary>
    internal void abib(Canvas canvas, PaintArgs args, Group frame, Size2 size, Matrix2D transform)
    {
        frame.Paint(canvas, args, transform);
    }
}
