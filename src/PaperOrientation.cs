/// <summary>
/// The orientation a sheet prints in, as bit 1 of the SETUP record's options holds it (set for
/// portrait).
/// </summary>
internal enum PaperOrientation
{
    Landscape = 0,
    Portrait = 1,
}
