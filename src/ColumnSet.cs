/// <summary>
/// The state of the table the HTML converter is in: its size and widths (Info), the per-cell
/// weight and width grids, the cell styles (Layout), and where the reader stands in it.
/// </summary>
internal sealed class ColumnSet
{
    internal SheetInfo Info = new SheetInfo();
    internal ParserState Layout = new ParserState();
    internal float[,] Weights;
    internal int[,] MinWidths;
    internal int[,] MaxWidths;
    internal int[,] ColumnWidths;
    internal int[,] CellWidths;
    internal bool InTable;
    internal bool InRow;
    internal bool InCell;
    internal bool InHeader;
    internal int ColumnTotal;
    internal int RowTotal;
    internal RtfConverter.Anchor HorizontalAlign = RtfConverter.Anchor.Undefined;
    internal RtfConverter.Anchor VerticalAlign = RtfConverter.Anchor.Undefined;
    internal int BorderSize;
    internal int[] CellMargins = new int[4];
    internal int[] CellPadding = new int[4];
    internal int[] BorderWidths = new int[4];
    internal int StartColumn;
    internal int ColumnIndex;
    internal int StartRow;
    internal int RowIndex;
    internal int CellSpacing;
    internal int Level;
    internal int ScaleApplied;
    /// <summary>The count of column edges in aecy.</summary>
    internal int aecn;
    /// <summary>The right edges of the columns.</summary>
    internal int[] aecy = new int[64];
}

/// <summary>
/// The size of a table: rows, columns, its width (a percentage when WidthType or WidthMode is 1),
/// and its cell spacing and padding.
/// </summary>
internal sealed class SheetInfo
{
    internal int RowCount;
    internal int ColumnCount;
    internal int WidthType;
    internal int WidthMode;
    internal float Width;
    internal int Spacing;
    internal int Padding;
}
