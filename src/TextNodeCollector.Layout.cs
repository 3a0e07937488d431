using System;

/// <summary>
/// A table cell laid out in a row (TableRowLayout): its box (as high as the row, or as the rows it spans
/// down), its borders and shading, and its content (a DetailNode inside the cell's margins).
/// </summary>
internal sealed partial class TextNodeCollector
{
    private readonly Cell5 cell;
    private DetailNode content;
    private int rowSpan = 1;

    public TextNodeCollector(ContainerNodeBase row, Cell5 cell) : base(row)
    {
        this.cell = cell;
    }

    public override TreeNode Source()
    {
        return cell;
    }

    /// <summary>The cell's content.</summary>
    public DetailNode GetInnerContainer()
    {
        return content;
    }

    /// <summary>
    /// The cell that owns the merged region this cell is in (itself for the top cell of a vertical
    /// merge), or null for a cell that is not merged.
    /// </summary>
    public TextNodeCollector GetOwner()
    {
        return rowSpan > 1 ? this : null;
    }

    /// <summary>Sets the number of rows the cell spans down.</summary>
    public void rzb(int rows)
    {
        rowSpan = Math.Max(1, rows);
    }

    /// <summary>
    /// The last row the cell spans down to on this page (a node in it) and, in mergedBounds, the
    /// box from the cell's top to that row's bottom, in the cell's row's coordinates.
    /// </summary>
    public ChainNode2 rzb(out LayoutRect mergedBounds)
    {
        ChainNode2 row = GetContainer();
        ChainNode2 last = row;
        for (int i = 1; i < rowSpan && last.GetNext() != null; i++)
        {
            last = last.GetNext();
        }
        LayoutRect bounds = GetBounds();
        double bottom = last.GetBounds().GetBottom() - row.GetBounds().Top;
        mergedBounds = new LayoutRect(bounds.Left, bounds.Top, bounds.Width, Math.Max(bounds.Height, bottom));
        ChainNode2 inLast = ((ContainerNodeBase)last).FirstChild();
        return inLast ?? this;
    }

    /// <summary>
    /// The cell's format in effect: its margins (the table's where the cell sets none), preferred
    /// width, vertical alignment and text direction.
    /// </summary>
    public CellValues ajjj()
    {
        return cell.GetFill().ocw(true);
    }

    /// <summary>The cell's borders in effect: left, top, right, bottom, then the inner ones.</summary>
    public Alignment4[] ajjk()
    {
        return cell.GetFill().aive(true);
    }

    /// <summary>
    /// Lays the content out inside the cell's margins, within the height the row gives
    /// (GetBounds().Height; the content's height once done).
    /// </summary>
    public override ArrangeResult Arrange(ArrangeContext context)
    {
        ClearChildren();
        Padding margins = ajjj().Padding.Value;
        LayoutRect bounds = GetBounds();
        content = new DetailNode(this, cell);
        content.SetBounds(new LayoutRect(margins.Left, margins.Top, Math.Max(0d, bounds.Width - margins.Left - margins.GetRight()), Math.Max(0d, bounds.Height - margins.Top - margins.GetBottom())));
        Append(content);
        ArrangeContext cellContext = context.Clone();
        cellContext.Frame = this;
        ArrangeResult result = content.Arrange(cellContext);
        return result;
    }

    /// <summary>
    /// Shading, then the content, then the borders (each drawn on its edge of the cell's box).
    /// </summary>
    public override void Paint(Canvas canvas, PaintArgs args, Matrix2D transform)
    {
        LayoutRect box = GetBounds();
        if (rowSpan > 1)
        {
            rzb(out box);
        }
        Matrix2D matrix = transform.Clone();
        matrix.Translate(box.Left, box.Top);
        Color2 shading = cell.GetFill().GetShading();
        if (!shading.IsEmpty() && !shading.IsAuto())
        {
            canvas.Emit(new Point3[] { new Point3(0d, 0d), new Point3(box.Width, 0d), new Point3(box.Width, box.Height), new Point3(0d, box.Height) }, null, new BrushInfo().WithColor(shading), matrix);
        }
        base.Paint(canvas, args, matrix);
        Alignment4[] borders = ajjk();
        ConnectorLayoutNode.DrawConnectorLine(canvas, matrix, new Point3[] { new Point3(0d, 0d), new Point3(0d, box.Height) }, borders[0]);
        ConnectorLayoutNode.DrawConnectorLine(canvas, matrix, new Point3[] { new Point3(0d, 0d), new Point3(box.Width, 0d) }, borders[1]);
        ConnectorLayoutNode.DrawConnectorLine(canvas, matrix, new Point3[] { new Point3(box.Width, 0d), new Point3(box.Width, box.Height) }, borders[2]);
        ConnectorLayoutNode.DrawConnectorLine(canvas, matrix, new Point3[] { new Point3(0d, box.Height), new Point3(box.Width, box.Height) }, borders[3]);
    }
}
