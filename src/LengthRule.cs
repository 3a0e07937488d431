/// <summary>
/// How a floating shape is placed across: at an offset, or aligned left, centred, right, inside
/// or outside.
/// </summary>
internal enum LengthRule
{
    Absolute = 0,
    Left = 1,
    Center = 2,
    Right = 3,
    Inside = 4,
    Outside = 5,
}
