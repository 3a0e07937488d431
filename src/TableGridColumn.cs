/// <summary>
/// A column of a table's grid: its width in points.
/// </summary>
internal sealed class TableGridColumn
{
    private readonly double width;

    public TableGridColumn(double width)
    {
        this.width = width;
    }

    public double swc()
    {
        return width;
    }
}
