/// <summary>
/// The fill of a cell format: pattern (uya, 6 bits), pattern colour (uyb) and background colour
/// (uyc), colours as 7-bit palette indexes.
/// </summary>
internal struct ChromaModes
{
    internal byte uya;
    internal byte uyb;
    internal byte uyc;
}
