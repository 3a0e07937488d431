/// <summary>
/// A column of a table's grid: its width in points.
/// </summary>
internal sealed class bnl
{
    private readonly double width;

    public bnl(double width)
    {
        this.width = width;
    }

    public double swc()
    {
        return width;
    }
}
