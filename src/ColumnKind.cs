/// <summary>
/// Which sides of a table cell get border markup: all four, all but the top, the left and right
/// only, or all but the bottom.
/// </summary>
internal enum ColumnKind
{
    Lined = 0,
    OpenTop,
    Vertical,
    OpenBottom
}
