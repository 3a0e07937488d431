/// <summary>
/// The unit sizes are given in: points, or absolute device units (pixels).
/// </summary>
internal enum MeasureUnit
{
    Point = 0,
    Absolute = 1,
}
