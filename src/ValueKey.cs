/// <summary>
/// Which border of a range's cells: the diagonals, the four outer edges and the borders between
/// the cells, with the values of the spreadsheet border index.
/// </summary>
internal enum ValueKey
{
    xlDiagonalDown = 5,
    xlDiagonalUp = 6,
    xlEdgeLeft = 7,
    xlEdgeTop = 8,
    xlEdgeBottom = 9,
    xlEdgeRight = 10,
    xlInsideVertical = 11,
    xlInsideHorizontal = 12,
}
