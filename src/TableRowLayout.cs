using System;

/// <summary>
/// A table row laid out in its table (TableFramer): its cells side by side in the table's column
/// widths, as high as the highest cell (at least the row's set height), below the row before.
/// </summary>
internal sealed class TableRowLayout : ContainerNodeBase
{
    private readonly CellElement row;
    private Padding padding;

    public TableRowLayout(ContainerNodeBase table, CellElement row) : base(table)
    {
        this.row = row;
    }

    public override TreeNode Source()
    {
        return row;
    }

    /// <summary>
    /// The room the row keeps around its cells' content: the largest cell margins of the row.
    /// </summary>
    public Padding alpi()
    {
        return padding;
    }

    /// <summary>
    /// The column widths of the table: those worked out for it, or, before they are (in the
    /// measuring pass), the table's grid.
    /// </summary>
    private double[] GetColumnWidths(TableElement2 table, ArrangeContext context)
    {
        if (table.altl().IsValueCreated && table.altl().Value != null)
        {
            return table.altl().Value;
        }
        double[] widths = new double[table.adyp().Count];
        for (int i = 0; i < widths.Length; i++)
        {
            widths[i] = table.adyp()[i].swc();
        }
        return widths;
    }

    private static double Sum(double[] widths, int from, int count)
    {
        double sum = 0d;
        for (int i = from; i < from + count && i < widths.Length; i++)
        {
            sum += widths[i];
        }
        return sum;
    }

    /// <summary>
    /// Lays the cells out. Continue: the row is placed whole. PageFull: a cell's content goes on
    /// to the next page (the row breaks there). DoesNotFit: not even the row's first line fits.
    /// </summary>
    public override ArrangeResult Arrange(ArrangeContext context)
    {
        // A row laid out again (the last one placed, once the row after it was refused) starts
        // from its cells anew.
        ClearChildren();
        ContainerNodeBase framer = GetContainer();
        TableElement2 table = row.aivx();
        double[] widths = GetColumnWidths(table, context);
        ChainNode2 before = GetPrevious();
        double top = before == null ? 0d : before.GetBounds().GetBottom();

        // The room left below the row's top, in the area the table is laid out in.
        double room = double.MaxValue;
        ContainerNodeBase area = framer != null ? framer.GetContainer() : null;
        if (!context.UnboundedHeight && !context.CollapseWidth && context.PaginateBlocks && area != null)
        {
            room = area.GetBounds().Height - framer.GetBounds().Top - top;
        }

        double left = 0d, right = 0d, topPad = 0d, bottomPad = 0d;
        foreach (Cell5 cell in row.oir())
        {
            Padding margins = cell.GetFill().ocw(true).Padding.Value;
            left = Math.Max(left, margins.Left);
            right = Math.Max(right, margins.GetRight());
            topPad = Math.Max(topPad, margins.Top);
            bottomPad = Math.Max(bottomPad, margins.GetBottom());
        }
        padding = new Padding(left, topPad, right, bottomPad);

        int column = row.aivz().ajqd();
        double x = Sum(widths, 0, column);
        double height = row.aivz().GetHeight();
        ArrangeResult result = ArrangeResult.Continue;
        bool anyContent = false;
        foreach (Cell5 cell in row.oir())
        {
            int span = Math.Max(1, cell.ColumnSpan);
            double width = context.CollapseWidth && !table.altl().IsValueCreated ? 0d : Sum(widths, column, span);
            TextNodeCollector cellView = (TextNodeCollector)cell.CreateView(this, context);
            cellView.rzb(cell.RowSpan);
            cellView.SetBounds(new LayoutRect(x, 0d, width, room == double.MaxValue ? double.MaxValue / 4d : Math.Max(0d, room)));
            Append(cellView);
            ArrangeContext cellContext = context.Clone();
            cellContext.ForceFit = context.ForceFit;
            ArrangeResult cellResult = cellView.Arrange(cellContext);
            DetailNode content = cellView.GetInnerContainer();
            if (content.HasChildren())
            {
                anyContent = true;
            }
            if (cellResult == ArrangeResult.PageFull || cellResult == ArrangeResult.PageBreak || cellResult == ArrangeResult.ColumnBreak)
            {
                result = ArrangeResult.PageFull;
            }
            else if (cellResult == ArrangeResult.Changed)
            {
                return ArrangeResult.Changed;
            }
            Padding margins = cellView.ajjj().Padding.Value;
            if (cell.RowSpan <= 1)
            {
                height = Math.Max(height, content.GetBounds().Height + margins.Top + margins.GetBottom());
            }
            x += width;
            column += span;
        }
        if (result == ArrangeResult.PageFull && !anyContent && !context.ForceFit)
        {
            return ArrangeResult.DoesNotFit;
        }
        foreach (ChainNode2 cellView in GetDirectChildren())
        {
            LayoutRect bounds = cellView.GetBounds();
            cellView.SetBounds(new LayoutRect(bounds.Left, 0d, bounds.Width, height));
        }
        SetBounds(new LayoutRect(0d, top, x, height));
        if (result == ArrangeResult.Continue && !context.ForceFit && height > room + 0.01d)
        {
            return ArrangeResult.DoesNotFit;
        }
        return result;
    }

    /// <summary>
    /// Draws the cells, moved to the row's place.
    /// </summary>
    public override void Paint(Canvas canvas, PaintArgs args, Matrix2D transform)
    {
        Matrix2D matrix = transform.Clone();
        matrix.Translate(GetBounds().Left, GetBounds().Top);
        base.Paint(canvas, args, matrix);
    }
}
