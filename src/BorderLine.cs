/// <summary>
/// One border of a cell format: its line style (wrm, 0 = none) and its colour as a 7-bit palette
/// index (akkf/wrr).
/// </summary>
internal struct BorderLine
{
    internal byte wrm;
    private byte color;

    internal byte akkf()
    {
        return color;
    }

    internal void wrr(byte value)
    {
        color = value;
    }
}
