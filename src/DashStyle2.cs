/// <summary>
/// The head at an end of an outline (None: a plain end).
/// </summary>
internal enum DashStyle2
{
    None = 0,
    Solid = 1,
    Dot = 2,
    Dash = 3,
    DashDot = 4,
    LongDash = 5,
    LongDashDot = 6,
}
