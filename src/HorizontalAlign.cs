/// <summary>
/// The unit of a length in the HTML converter: a fixed length (twips for table widths, pixels for
/// pictures: the same value, Absolute), a percentage of the available width, or points.
/// </summary>
internal enum HorizontalAlign
{
    Twips = 0,
    Absolute = Twips,
    Percent = 1,
    Points = 2
}
