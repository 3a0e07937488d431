/// <summary>
/// How the line of an outline is stroked: solid or dashed, and the shape of its ends.
/// </summary>
internal enum Pen2
{
    Solid = 0,
    Dash = 1,
    Custom = 2,
    Flat = 3,
    Round = 4,
    Square = 5,
}
