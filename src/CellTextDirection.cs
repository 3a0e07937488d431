/// <summary>
/// How text runs in a table cell: across (Horizontal), or turned a quarter so that it reads
/// upwards (Left) or downwards (Right).
/// </summary>
internal enum CellTextDirection
{
    Horizontal = 0,
    Left = 1,
    Right = 2,
}
