/// <summary>
/// The protection of a cell format: locked (fgh) and formula hidden (fgi).
/// </summary>
internal struct EdgeFlags
{
    internal bool fgh;
    internal bool fgi;
}
