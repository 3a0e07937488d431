/// <summary>
/// Which conditional formats of its style a table shows (flags).
/// </summary>
[System.Flags]
internal enum TableLook
{
    None = 0,
    FirstRow = 1,
    LastRow = 2,
    FirstColumn = 4,
    LastColumn = 8,
    RowBands = 16,
    ColumnBands = 32,
}
