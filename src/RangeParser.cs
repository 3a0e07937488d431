using System.Drawing;

/// <summary>
/// A rectangular block of cells of a worksheet: the sheet, its first row and column (0-based) and
/// its numbers of rows and columns. Its borders (Borders[index]) are kept in the cells' formats.
/// </summary>
internal sealed partial class RangeParser
{
    private readonly Cell2 sheet;

    private readonly int firstRow;

    private readonly int firstColumn;

    private readonly int rowCount;

    private readonly int columnCount;

    public RangeParser(Cell2 sheet, int firstRow, int firstColumn, int lastRow, int lastColumn)
    {
        this.sheet = sheet;
        this.firstRow = System.Math.Min(firstRow, lastRow);
        this.firstColumn = System.Math.Min(firstColumn, lastColumn);
        rowCount = System.Math.Abs(lastRow - firstRow) + 1;
        columnCount = System.Math.Abs(lastColumn - firstColumn) + 1;
    }

    /// <summary>The sheet.</summary>
    public Cell2 ahtf()
    {
        return sheet;
    }

    /// <summary>The first row.</summary>
    public int ikx()
    {
        return firstRow;
    }

    /// <summary>The first column.</summary>
    public int ikz()
    {
        return firstColumn;
    }

    /// <summary>The number of rows.</summary>
    public int ilb()
    {
        return rowCount;
    }

    /// <summary>The number of columns.</summary>
    public int ilc()
    {
        return columnCount;
    }

    /// <summary>
    /// Reads whole rows ("1:3", "$5:$5") or whole columns ("A:C"): the 1-based first and last row or
    /// column.
    /// </summary>
    public static bool TryParse(string text, out int first, out int last)
    {
        first = last = 0;
        string[] parts = (text ?? string.Empty).Split(':');
        if (parts.Length != 2)
        {
            return false;
        }
        int row1, column1, row2, column2;
        bool absolute;
        if (!AddressHelper.TryParseAddress(parts[0].Trim(), 1, out row1, out column1, out absolute, out absolute)
            || !AddressHelper.TryParseAddress(parts[1].Trim(), 2, out row2, out column2, out absolute, out absolute))
        {
            return false;
        }
        bool rows = char.IsDigit(parts[0].Trim().TrimStart('$')[0]);
        first = (rows ? row1 : column1) + 1;
        last = (rows ? row2 : column2) + 1;
        return true;
    }

    /// <summary>
    /// Reads an area ("A1:C3", "$B$2" for one cell): its 1-based first and last row and column.
    /// </summary>
    public static bool TryParse(string text, out int firstRow, out int lastRow, out int firstColumn, out int lastColumn)
    {
        firstRow = lastRow = firstColumn = lastColumn = 0;
        string[] parts = (text ?? string.Empty).Split(':');
        if (parts.Length < 1 || parts.Length > 2)
        {
            return false;
        }
        int row1, column1, row2, column2;
        bool absolute;
        if (!AddressHelper.TryParseAddress(parts[0].Trim(), parts.Length == 2 ? 1 : 0, out row1, out column1, out absolute, out absolute))
        {
            return false;
        }
        row2 = row1;
        column2 = column1;
        if (parts.Length == 2 && !AddressHelper.TryParseAddress(parts[1].Trim(), 2, out row2, out column2, out absolute, out absolute))
        {
            return false;
        }
        firstRow = System.Math.Min(row1, row2) + 1;
        lastRow = System.Math.Max(row1, row2) + 1;
        firstColumn = System.Math.Min(column1, column2) + 1;
        lastColumn = System.Math.Max(column1, column2) + 1;
        return true;
    }

    public PrimaryPayload GetPrimary(ValueKey key)
    {
        return (PrimaryPayload)GetBorder(key, CellFormats.Style);
    }

    public SecondaryPayload GetSecondary(ValueKey key)
    {
        return (SecondaryPayload)GetBorder(key, CellFormats.Weight);
    }

    /// <summary>The colour index of the border.</summary>
    public int GetIndex(ValueKey key)
    {
        return sheet.wls.aeai.hst(GetBorder(key, CellFormats.Color));
    }

    public Color GetTint(ValueKey key)
    {
        return sheet.wls.aeai.ahnb().adav(GetIndex(key));
    }

    public void Set(ValueKey key, PrimaryPayload style)
    {
        SetBorder(key, CellFormats.Style, (int)style);
    }

    public void Set(ValueKey key, SecondaryPayload weight)
    {
        SetBorder(key, CellFormats.Weight, (int)weight);
    }

    /// <summary>Sets the border's colour index.</summary>
    public void Set(ValueKey key, int colorIndex)
    {
        SetBorder(key, CellFormats.Color, sheet.wls.aeai.ahow(colorIndex));
    }

    /// <summary>Sets the border's colour to the palette's nearest.</summary>
    public void Set(ValueKey key, Color color)
    {
        Set(key, sheet.wls.aeai.ahnb().adav(color));
    }

    /// <summary>
    /// The cell border (0 left, 1 right, 2 top, 3 bottom, 4 diagonal down, 5 diagonal up) that
    /// carries key for the cell at row r and column c of the block, or -1 when that cell has none of
    /// it: the outer edges belong to the cells along them, the inside borders to the cells after
    /// (left and top) and before (right and bottom) each boundary.
    /// </summary>
    private int Border(ValueKey key, int r, int c, bool second)
    {
        switch (key)
        {
            case ValueKey.xlDiagonalDown:
                return second ? -1 : 4;
            case ValueKey.xlDiagonalUp:
                return second ? -1 : 5;
            case ValueKey.xlEdgeLeft:
                return !second && c == 0 ? 0 : -1;
            case ValueKey.xlEdgeRight:
                return !second && c == columnCount - 1 ? 1 : -1;
            case ValueKey.xlEdgeTop:
                return !second && r == 0 ? 2 : -1;
            case ValueKey.xlEdgeBottom:
                return !second && r == rowCount - 1 ? 3 : -1;
            case ValueKey.xlInsideVertical:
                return second ? (c < columnCount - 1 ? 1 : -1) : (c > 0 ? 0 : -1);
            case ValueKey.xlInsideHorizontal:
                return second ? (r < rowCount - 1 ? 3 : -1) : (r > 0 ? 2 : -1);
            default:
                return -1;
        }
    }

    private int GetBorder(ValueKey key, int part)
    {
        for (int r = 0; r < rowCount; r++)
        {
            for (int c = 0; c < columnCount; c++)
            {
                int border = Border(key, r, c, false);
                if (border >= 0)
                {
                    return sheet.wls.aeai.GetBorder(sheet.wne(firstRow + r, firstColumn + c), border, part);
                }
            }
        }
        return 0;
    }

    private void SetBorder(ValueKey key, int part, int value)
    {
        for (int r = 0; r < rowCount; r++)
        {
            for (int c = 0; c < columnCount; c++)
            {
                for (int pass = 0; pass < 2; pass++)
                {
                    int border = Border(key, r, c, pass == 1);
                    if (border >= 0)
                    {
                        int format = sheet.wne(firstRow + r, firstColumn + c);
                        sheet.wne(firstRow + r, firstColumn + c, sheet.wls.aeai.SetBorder(format, border, part, value));
                    }
                }
            }
        }
    }
}
