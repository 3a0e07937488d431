/*
 * Tracks note cells both in insertion order and by row/column, keeping the list and the position
 * hash in step. GetOrLoadCell asks the owner for a new text box only when no cell is indexed at
 * that position. Range removal hands shapes back to the owner, and shifting re-keys the cells it
 * moves.
 */
using System.Collections;

internal sealed class CellIndex
{
    private ChunkOwner owner;
    private ArrayList cells;
    private Hashtable cellsByPosition;

    public CellIndex(ChunkOwner owner)
    {
        this.owner = owner;
        this.cells = new ArrayList();
        this.cellsByPosition = new Hashtable();
    }

    internal CellNote AddCell(TextShape shape)
    {
        CellNote cell = new CellNote(shape);
        this.cells.Add(cell);
        this.IndexCell(cell);
        return cell;
    }

    public int CountCells()
    {
        return this.cells.Count;
    }

    /// <summary>
    /// One-based: valid indexes run from 1 to CountCells and map to list slot index-1, while 0,
    /// negatives and larger values return null.
    /// </summary>
    public CellNote this[int index]
    {
        get
        {
            CellNote cell = null;
            if (index > 0 && index <= this.CountCells())
            {
                cell = (CellNote)this.cells[index - 1];
            }

            return cell;
        }
    }

    internal CellNote FindCell(int row, int column)
    {
        return (CellNote)this.cellsByPosition[this.MakeKey(row, column)];
    }

    /// <summary>
    /// A second cell at an occupied position overwrites the hash entry, though both cells stay in
    /// the list.
    /// </summary>
    private void IndexCell(CellNote cell)
    {
        this.cellsByPosition[this.MakeKey(cell.Row, cell.Column)] = cell;
    }

    private void RemoveFromIndex(int row, int column)
    {
        this.cellsByPosition.Remove(this.MakeKey(row, column));
    }

    private string MakeKey(int row, int column)
    {
        return string.Format(StringTable.GetString2(1268173102), row, column);
    }

    internal CellNote GetOrLoadCell(int row, int column)
    {
        CellNote cell = this.FindCell(row, column);
        if (cell == null)
        {
            TextShape shape = this.owner.AddTextBox(row, column);
            if (shape != null)
            {
                cell = this.AddCell(shape);
            }
        }

        return cell;
    }

    internal void RemoveCellsInRange(int firstRow, int firstColumn, int lastRow, int lastColumn)
    {
        // Walks from the end so RemoveAt never shifts a cell that has not been visited yet; bounds
        // are inclusive on all four sides.
        for (int index = this.CountCells(); index > 0; index--)
        {
            CellNote cell = this[index];
            bool inRange = cell.Row >= firstRow && cell.Row <= lastRow && cell.Column >= firstColumn && cell.Column <= lastColumn;
            if (inRange)
            {
                this.cells.RemoveAt(index - 1);
                this.RemoveFromIndex(cell.Row, cell.Column);
                this.owner.AddShape((Device)cell.GetShape());
            }
        }
    }

    internal void ShiftCells(int firstRow, int firstColumn, int lastRow, int lastColumn, int rowOffset, int columnOffset)
    {
        ArrayList matches = new ArrayList();
        // Every old key is removed before any new key is added, so a cell moving onto a
        // neighbour's old position is not un-indexed when that neighbour's key is removed.
        // Example: rows 2..3 with rowOffset 1 removes keys (3,c) and (2,c), then adds (4,c) and
        // (3,c). The list itself is untouched, so the saved indexes stay valid.
        for (int index = this.CountCells(); index > 0; index--)
        {
            CellNote cell = this[index];
            bool inRange = cell.Row >= firstRow && cell.Row <= lastRow && cell.Column >= firstColumn && cell.Column <= lastColumn;
            if (inRange)
            {
                matches.Add(index);
                this.RemoveFromIndex(cell.Row, cell.Column);
            }
        }

        for (int i = 0; i < matches.Count; i++)
        {
            CellNote cell = this[(int)matches[i]];
            cell.MoveToRow(cell.Row + rowOffset);
            cell.MoveToColumn(cell.Column + columnOffset);
            this.IndexCell(cell);
        }
    }
}
