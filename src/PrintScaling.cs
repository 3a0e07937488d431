/// <summary>
/// The order a sheet's pages print in, bit 0 of the SETUP record's options: down the rows first
/// and then across (None), or across the columns first and then down.
/// </summary>
internal enum PrintScaling
{
    None = 0,
    OverThenDown = 1,
}
