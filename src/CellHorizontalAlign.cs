/// <summary>
/// Byte-sized horizontal cell alignment codes, from general (0) through distributed (7).
/// </summary>
internal enum CellHorizontalAlign : byte {
    xlHAlignGeneral = 0,
    xlHAlignLeft = 1,
    xlHAlignCenter = 2,
    xlHAlignRight = 3,
    xlHAlignFill = 4,
    xlHAlignJustify = 5,
    xlHAlignCenterAcrossSelection = 6,
    xlHAlignDistributed = 7,
}
