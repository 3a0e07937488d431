/// <summary>
/// Which decoder a fax codec uses for its rows.
/// </summary>
internal enum HuffmanNode
{
    OneDimensional,
    TwoDimensional,
    Group4,
    RunLength
}
