/// <summary>
/// What happens to the text of a shape that does not fit: it runs over the edge, or is cut.
/// </summary>
internal enum TextOverflow
{
    Overflow = 0,
    Clip = 1,
}
