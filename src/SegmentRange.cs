using System;

/// <summary>
/// A block of cells of a conditional format's range list (the CONDFMT record): its first and last
/// row and column.
/// </summary>
internal sealed class SegmentRange
{
    private int rowFirst;
    private int colFirst;
    private int rowLast;
    private int colLast;

    public SegmentRange(int rowFirst, int colFirst, int rowLast, int colLast)
    {
        this.rowFirst = rowFirst;
        this.colFirst = colFirst;
        this.rowLast = rowLast;
        this.colLast = colLast;
    }

    public SegmentRange(SegmentRange other)
        : this(other.rowFirst, other.colFirst, other.rowLast, other.colLast)
    {
    }

    public int advk() { return rowFirst; }
    public int advl() { return rowLast; }
    public int advm() { return colFirst; }
    public int advn() { return colLast; }

    /// <summary>Grows this block to cover other too.</summary>
    public void advk(SegmentRange other)
    {
        rowFirst = Math.Min(rowFirst, other.rowFirst);
        colFirst = Math.Min(colFirst, other.colFirst);
        rowLast = Math.Max(rowLast, other.rowLast);
        colLast = Math.Max(colLast, other.colLast);
    }

    /// <summary>Writes the block as the record stores it: first and last row, then first and last column.</summary>
    public void advk(RecordBuilder record)
    {
        record.aehq(rowFirst);
        record.aehq(rowLast);
        record.aehq(colFirst);
        record.aehq(colLast);
    }

    /// <summary>
    /// Moves the block by rows and columns; false where it then leaves a BIFF8 sheet (rows 0 to
    /// 65535, columns 0 to 255).
    /// </summary>
    public bool advk(int rows, int columns)
    {
        rowFirst += rows;
        rowLast += rows;
        colFirst += columns;
        colLast += columns;
        return rowFirst >= 0 && colFirst >= 0 && rowLast <= 0xFFFF && colLast <= 0xFF;
    }

    /// <summary>Whether the block meets a region; a negative bound leaves that side of the region open.</summary>
    public bool alst(int rowFrom, int colFrom, int rowTo, int colTo)
    {
        return (rowFrom < 0 || rowLast >= rowFrom)
            && (rowTo < 0 || rowFirst <= rowTo)
            && (colFrom < 0 || colLast >= colFrom)
            && (colTo < 0 || colFirst <= colTo);
    }
}
