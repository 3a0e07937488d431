/// <summary>The sheet's cells as one range, which its hyperlinks take their blocks from.</summary>
internal sealed partial class Cell2
{
    public RangeParser __nf069bc66c85369ed707abe4d()
    {
        return new RangeParser(this, 0, 0, 65535, 255);
    }
}
