/// <summary>
/// The range as its hyperlinks (ItemCollection, Item) see it: its first row and column from 1, its
/// sizes, the block of its cells between two of them, and whether it meets another range.
/// </summary>
internal sealed partial class RangeParser
{
    /// <summary>The first row, from 1.</summary>
    public int Row
    {
        get { return firstRow + 1; }
    }

    /// <summary>The first column, from 1.</summary>
    public int Column
    {
        get { return firstColumn + 1; }
    }

    public int GetRowCount()
    {
        return rowCount;
    }

    public int GetColumnCount()
    {
        return columnCount;
    }

    /// <summary>The block of the sheet from one cell to another (rows and columns from 1).</summary>
    public RangeParser __n97244e0ee6c7c9b3a5ae3e9c(int firstRow, int firstColumn, int lastRow, int lastColumn)
    {
        return new RangeParser(sheet, firstRow - 1, firstColumn - 1, lastRow - 1, lastColumn - 1);
    }

    /// <summary>Whether other is of the same sheet and shares a cell with the range.</summary>
    public bool __n97244e0ee6c7c9b3a5ae3e9c(RangeParser other)
    {
        return other != null && other.sheet == sheet
            && other.firstRow < firstRow + rowCount && firstRow < other.firstRow + other.rowCount
            && other.firstColumn < firstColumn + columnCount && firstColumn < other.firstColumn + other.columnCount;
    }
}
