/// <summary>
/// The horizontal alignment of a list label or of a paragraph.
/// </summary>
internal enum Alignment3
{
    Left = 0,
    Center = 1,
    Right = 2,
    Justify = 3,
}
