/// <summary>
/// The pattern an outline is drawn with (None: a plain line).
/// </summary>
internal enum ArrowStyle
{
    None = 0,
    Solid = 1,
    Dot = 2,
    Dash = 3,
    DashDot = 4,
    DashDotDot = 5,
    Dotted = 6,
    Dashed = 7,
    Triangle = 8,
    Stealth = 9,
    Diamond = 10,
    Oval = 11,
}
