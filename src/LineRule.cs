/// <summary>
/// How a floating shape is placed down the page: at an offset, or aligned top, centred, bottom,
/// inside or outside.
/// </summary>
internal enum LineRule
{
    Absolute = 0,
    Top = 1,
    Center = 2,
    Bottom = 3,
    Inside = 4,
    Outside = 5,
}
