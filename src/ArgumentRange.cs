using System.Collections.Generic;

/// <summary>
/// A reference argument: one or more rectangular areas of cells, each on one sheet (sheet
/// positions are 1-based), read through the workbook's cell lookup. xys() and xyt() give the rows
/// and columns of the first area; cells are addressed by row, column and area, from 0.
/// </summary>
internal sealed class ArgumentRange
{
    internal struct Area
    {
        public int Sheet;
        public int FirstRow;
        public int FirstColumn;
        public int LastRow;
        public int LastColumn;

        public Area(int sheet, int firstRow, int firstColumn, int lastRow, int lastColumn)
        {
            Sheet = sheet;
            FirstRow = firstRow < lastRow ? firstRow : lastRow;
            LastRow = firstRow < lastRow ? lastRow : firstRow;
            FirstColumn = firstColumn < lastColumn ? firstColumn : lastColumn;
            LastColumn = firstColumn < lastColumn ? lastColumn : firstColumn;
        }
    }

    private readonly IRangeIndex cells;

    private readonly List<Area> areas;

    public ArgumentRange(IRangeIndex cells, IEnumerable<Area> areas)
    {
        this.cells = cells;
        this.areas = new List<Area>(areas);
    }

    internal IList<Area> Areas
    {
        get { return areas; }
    }

    /// <summary>The number of areas.</summary>
    public int xyu()
    {
        return areas.Count;
    }

    /// <summary>Area a alone, as a range of its own.</summary>
    public ArgumentRange xys(int a)
    {
        return new ArgumentRange(cells, new Area[] { areas[a] });
    }

    /// <summary>The rows of the first area.</summary>
    public int xys()
    {
        return areas.Count == 0 ? 0 : areas[0].LastRow - areas[0].FirstRow + 1;
    }

    /// <summary>The columns of the first area.</summary>
    public int xyt()
    {
        return areas.Count == 0 ? 0 : areas[0].LastColumn - areas[0].FirstColumn + 1;
    }

    /// <summary>
    /// Reads the cell at row r and column c of area a. A place outside the area gives RefError.
    /// </summary>
    public EvalResult xys(int r, int c, int a, out object value)
    {
        value = null;
        if (a < 0 || a >= areas.Count)
        {
            return EvalResult.RefError;
        }
        Area area = areas[a];
        if (r < 0 || c < 0 || area.FirstRow + r > area.LastRow || area.FirstColumn + c > area.LastColumn)
        {
            return EvalResult.RefError;
        }
        return cells.GetCell(area.Sheet, area.FirstRow + r, area.FirstColumn + c, out value);
    }
}
