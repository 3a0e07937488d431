/// <summary>
/// Holds a cell's row and column together with its content as one value.
/// </summary>
internal struct CellPosition
{
    public int Row;
    public int Column;
    public CellContent Content;
}
