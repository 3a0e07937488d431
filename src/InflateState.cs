/// <summary>
/// Which encoder a fax codec uses for its rows.
/// </summary>
internal enum InflateState
{
    OneDimensional,
    TwoDimensional,
    Group4
}
