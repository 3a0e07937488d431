/// <summary>
/// Line weight codes from thin (0) to thick (3), with 4 as undefined.
/// </summary>
internal enum SecondaryPayload : int {
    xlThin = 0,
    xlHairline = 1,
    xlMedium = 2,
    xlThick = 3,
    xlUndefined = 4,
}
