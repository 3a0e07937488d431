/// <summary>
/// A unit of length.
/// </summary>
internal enum UnitKind
{
    Point = 0,
    Inch = 1,
    Millimeter = 2,
    Centimeter = 3,
    Pixel = 4,
    Didot = 5,
    Twip = 6,
    Emu = 7,
}
