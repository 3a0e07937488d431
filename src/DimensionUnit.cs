/// <summary>
/// The unit of a preferred width (CellSize): none (automatic), points, percent of the space
/// available, or twips.
/// </summary>
internal enum DimensionUnit
{
    Auto = 0,
    Point = 1,
    Percent = 2,
    Twip = 3,
}
