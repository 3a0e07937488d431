/// <summary>
/// The unit a page frame's measures are given in.
/// </summary>
internal enum UnitType
{
    Millimeter = 0,
    Point,
    Inch
}
