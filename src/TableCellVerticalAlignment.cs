/// <summary>
/// Where the content of a table's cells sits between their top and bottom.
/// </summary>
internal enum TableCellVerticalAlignment
{
    Top = 0,
    Center = 1,
    Bottom = 2,
}
