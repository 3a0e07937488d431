/// <summary>
/// Integer line style codes from none (0) to undefined (8).
/// </summary>
internal enum PrimaryPayload : int {
    xlLineStyleNone = 0,
    xlContinuous = 1,
    xlDashDot = 2,
    xlDashDotDot = 3,
    xlSlantDashDot = 4,
    xlDouble = 5,
    xlDot = 6,
    xlDash = 7,
    xlUndefined = 8,
}
