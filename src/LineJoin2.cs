/// <summary>
/// How the lines of an outline meet at a corner.
/// </summary>
internal enum LineJoin2
{
    Round = 0,
    Bevel = 1,
    Miter = 2,
}
