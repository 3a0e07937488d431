/// <summary>
/// The kind of a special character (FrameElement): a break, a tab or a hyphen.
/// </summary>
internal enum BreakKind2
{
    LineBreak = 0,
    LineLeft = 1,
    LineRight = 2,
    PageBreak = 3,
    Column = 4,
    Tab = 5,
    NonBreakingHyphen = 6,
    OptionalHyphen = 7,
    Custom = 8,
}
