/// <summary>
/// One cell format of a workbook's format table (DocumentHost.aeai, an XF index), as a range
/// applies it to each of its cells (ChildList.Apply(CellFormat)).
/// </summary>
internal sealed class CellFormat
{
    private readonly int index;

    public CellFormat(int index)
    {
        this.index = index;
    }

    /// <summary>The index of the format in the workbook's format table.</summary>
    public int GetIndex()
    {
        return index;
    }
}
