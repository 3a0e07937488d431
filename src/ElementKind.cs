/// <summary>
/// How a path of a shape is filled: with the shape's fill (Normal), not at all, or with the fill
/// lightened or darkened.
/// </summary>
internal enum ElementKind
{
    Normal = 0,
    None = 1,
    Lighten = 2,
    LightenLess = 3,
    Darken = 4,
    DarkenLess = 5,
}
