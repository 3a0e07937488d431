/// <summary>
/// Where a cell's content sits vertically, numbered from 0 (top) to 4 (distributed).
/// </summary>
internal enum CellVerticalAlignment : byte
{
    xlVAlignTop = 0,
    xlVAlignCenter = 1,
    xlVAlignBottom = 2,
    xlVAlignJustify = 3,
    xlVAlignDistributed = 4,
}
