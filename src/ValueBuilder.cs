/// <summary>
/// The cell part of a reference node: the external sheet index (3d forms), the first and last row
/// and column with their absolute flags, and whether the numbers are offsets from the formula's
/// cell (the relative form of shared formulas) rather than positions. A single cell is held as an
/// area whose last row and column equal the first.
/// </summary>
internal sealed class ValueBuilder
{
    private int sheet;
    private OpKind kind;
    private bool offsets;
    private int firstRow;
    private int firstColumn;
    private int lastRow;
    private int lastColumn;
    private bool firstRowAbsolute;
    private bool firstColumnAbsolute;
    private bool lastRowAbsolute;
    private bool lastColumnAbsolute;

    public ValueBuilder()
    {
    }

    /// <summary>The external sheet index of a 3d reference (1-based; 0 for none).</summary>
    public int adhm() { return sheet; }
    public void adhm(int value) { sheet = value; }

    public OpKind alox() { return kind; }
    public void adhm(OpKind value) { kind = value; }

    /// <summary>True when relative parts are offsets from the formula's cell.</summary>
    public bool alow() { return offsets; }
    public void adhm(bool value) { offsets = value; }

    public int adhn() { return firstRow; }
    public void adhn(int value) { firstRow = value; }
    public bool aloz() { return firstRowAbsolute; }
    public void adhn(bool value) { firstRowAbsolute = value; }

    public int adhp() { return firstColumn; }
    public void adhp(int value) { firstColumn = value; }
    public bool alpb() { return firstColumnAbsolute; }
    public void adhp(bool value) { firstColumnAbsolute = value; }

    public int adho() { return lastRow; }
    public void adho(int value) { lastRow = value; }
    public bool alpa() { return lastRowAbsolute; }
    public void adho(bool value) { lastRowAbsolute = value; }

    public int alpc() { return lastColumn; }
    public void adhq(int value) { lastColumn = value; }
    public bool adhr() { return lastColumnAbsolute; }
    public void adhq(bool value) { lastColumnAbsolute = value; }

    private ValueBuilder Copy()
    {
        return (ValueBuilder)MemberwiseClone();
    }

    /// <summary>
    /// A copy for a formula moved by rowOffset rows and columnOffset columns: relative rows and
    /// columns move with it, absolute ones stay. Offsets from the formula's cell stay as they are.
    /// </summary>
    public ValueBuilder Transform(int rowOffset, int columnOffset)
    {
        ValueBuilder copy = Copy();
        if (!offsets)
        {
            if (!firstRowAbsolute) copy.firstRow += rowOffset;
            if (!lastRowAbsolute) copy.lastRow += rowOffset;
            if (!firstColumnAbsolute) copy.firstColumn += columnOffset;
            if (!lastColumnAbsolute) copy.lastColumn += columnOffset;
        }
        return copy;
    }

    /// <summary>
    /// A copy for cells moved on the sheet: each corner that lies in the block from (firstRow,
    /// firstColumn) to (lastRow, lastColumn) moves by rowOffset and columnOffset, absolute or not,
    /// as references follow inserted or deleted rows and columns.
    /// </summary>
    public ValueBuilder Transform(int blockFirstRow, int blockFirstColumn, int blockLastRow, int blockLastColumn, int rowOffset, int columnOffset)
    {
        ValueBuilder copy = Copy();
        if (offsets)
        {
            return copy;
        }
        if (firstRow >= blockFirstRow && firstRow <= blockLastRow && firstColumn >= blockFirstColumn && firstColumn <= blockLastColumn)
        {
            copy.firstRow += rowOffset;
            copy.firstColumn += columnOffset;
        }
        if (lastRow >= blockFirstRow && lastRow <= blockLastRow && lastColumn >= blockFirstColumn && lastColumn <= blockLastColumn)
        {
            copy.lastRow += rowOffset;
            copy.lastColumn += columnOffset;
        }
        return copy;
    }
}
