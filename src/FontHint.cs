/// <summary>
/// The underline of text.
/// </summary>
internal enum FontHint
{
    None = 0,
    Single = 1,
    Words = 2,
    DoubleUnderline = 3,
    Dotted = 4,
    Thick = 5,
    Dash = 6,
    DotDash = 7,
    DotDotDash = 8,
    Wave = 9,
}
