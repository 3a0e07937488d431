/// <summary>
/// How a paragraph's line spacing is read: an exact height, a minimum height, or (Auto, 2, the
/// value the style presets pass) a multiple of the single line.
/// </summary>
internal enum Alignment
{
    Exact = 0,
    AtLeast = 1,
    Auto = 2,
}
