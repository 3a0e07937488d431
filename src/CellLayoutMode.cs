/// <summary>
/// How the HTML converter lays tables out: as tables with their borders, or as plain columns
/// (no cell borders written).
/// </summary>
internal enum CellLayoutMode
{
    Table = 0,
    Column
}
