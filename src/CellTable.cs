using System.Collections.Generic;

/// <summary>
/// The cells of a worksheet by row and column (0-based), kept in row order and, within a row, in
/// column order, the order a sheet writes them in.
/// </summary>
internal sealed class CellTable
{
    private readonly SortedDictionary<int, SortedDictionary<int, Cell>> rows = new SortedDictionary<int, SortedDictionary<int, Cell>>();

    /// <summary>The cell at row and column, or null when there is none.</summary>
    public Cell pec(int row, int column)
    {
        SortedDictionary<int, Cell> cells;
        Cell cell;
        if (rows.TryGetValue(row, out cells) && cells.TryGetValue(column, out cell))
        {
            return cell;
        }
        return null;
    }

    /// <summary>The cell at row and column, created empty when there is none.</summary>
    public Cell ped(int row, int column)
    {
        SortedDictionary<int, Cell> cells;
        if (!rows.TryGetValue(row, out cells))
        {
            cells = new SortedDictionary<int, Cell>();
            rows.Add(row, cells);
        }
        Cell cell;
        if (!cells.TryGetValue(column, out cell))
        {
            cell = new Cell(row, column);
            cells.Add(column, cell);
        }
        return cell;
    }

    /// <summary>
    /// Joins the rows × columns cells from row and column on into one merged area, whose first
    /// cell holds the value.
    /// </summary>
    public void Merge(int row, int column, int rowCount, int columnCount)
    {
        Cell owner = ped(row, column);
        for (int r = row; r < row + rowCount; r++)
        {
            for (int c = column; c < column + columnCount; c++)
            {
                ped(r, c).JoinShared(owner, rowCount, columnCount);
            }
        }
    }

    public IEnumerable<int> GetRows()
    {
        return rows.Keys;
    }

    /// <summary>The cells of one row, in column order.</summary>
    public IEnumerable<Cell> GetCells(int row)
    {
        SortedDictionary<int, Cell> cells;
        return rows.TryGetValue(row, out cells) ? cells.Values : (IEnumerable<Cell>)new Cell[0];
    }

    /// <summary>
    /// The rows and columns the cells take, or false when there are none.
    /// </summary>
    public bool GetBounds(out int firstRow, out int firstColumn, out int lastRow, out int lastColumn)
    {
        firstRow = int.MaxValue;
        firstColumn = int.MaxValue;
        lastRow = -1;
        lastColumn = -1;
        foreach (KeyValuePair<int, SortedDictionary<int, Cell>> row in rows)
        {
            if (row.Value.Count == 0)
            {
                continue;
            }
            if (row.Key < firstRow) firstRow = row.Key;
            if (row.Key > lastRow) lastRow = row.Key;
            foreach (int column in row.Value.Keys)
            {
                if (column < firstColumn) firstColumn = column;
                if (column > lastColumn) lastColumn = column;
            }
        }
        if (lastRow < 0)
        {
            firstRow = 0;
            firstColumn = 0;
            lastRow = 0;
            lastColumn = 0;
            return false;
        }
        return true;
    }
}
