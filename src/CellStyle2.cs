/// <summary>
/// The defaults a workbook gives each of its sheets: the row height (twips) and the column width
/// (characters) that rows and columns without their own take, as the DEFAULTROWHEIGHT and
/// DEFCOLWIDTH records store them.
/// </summary>
internal sealed class CellStyle2
{
    public int RowHeight = 255;

    public int ColumnWidth = 8;
}
