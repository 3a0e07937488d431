/// <summary>
/// The size of an arrow head at an end of an outline, relative to the line's width.
/// </summary>
internal enum Scale
{
    None = 0,
    Normal = 1,
    Medium = 2,
    Full = 3,
    Start = 4,
    Center = 5,
    End = 6,
    Value = 7,
}
