/// <summary>
/// The line style of one border. The style presets store -1 for Nil (the side explicitly has no
/// border, overriding an inherited one), 3 for Single and 5 for Double; None (0) is the default
/// of a border that was never set. The line styles run from None to Inset, which the border writer
/// relies on (it writes widths in eighths for that range and skips the width for Nil).
/// </summary>
internal enum DashStyle3
{
    Nil = -1,
    None = 0,
    Dotted = 1,
    Dashed = 2,
    Single = 3,
    Thick = 4,
    Double = 5,
    Triple = 6,
    DotDash = 7,
    DotDotDash = 8,
    DashSmallGap = 9,
    DashDotStroked = 10,
    Wave = 11,
    DoubleWave = 12,
    ThinThickSmallGap = 13,
    ThickThinSmallGap = 14,
    ThinThickThinSmallGap = 15,
    ThinThickMediumGap = 16,
    ThickThinMediumGap = 17,
    ThinThickThinMediumGap = 18,
    ThinThickLargeGap = 19,
    ThickThinLargeGap = 20,
    ThinThickThinLargeGap = 21,
    ThreeDEmboss = 22,
    ThreeDEngrave = 23,
    Outset = 24,
    Inset = 25,
}
