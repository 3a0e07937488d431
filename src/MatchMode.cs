/// <summary>
/// Which property names a rule may match: HTML attributes, CSS declarations, or both.
/// </summary>
internal enum MatchMode
{
    Attribute = 0,
    Style,
    All
}
