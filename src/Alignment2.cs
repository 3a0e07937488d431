/// <summary>
/// How text wraps around a floating shape.
/// </summary>
internal enum Alignment2
{
    Square = 0,
    Tight = 1,
    Through = 2,
    TopAndBottom = 3,
    BehindText = 4,
    InFrontOfText = 5,
}
