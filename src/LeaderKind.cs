/// <summary>
/// The character that fills the gap before a tab stop.
/// </summary>
internal enum LeaderKind
{
    None = 0,
    Dot = 1,
    Hyphen = 2,
    Underscore = 3,
    Heavy = 4,
    MiddleDot = 5,
}
