/// <summary>
/// What a copy from one range to another carries (ChildList.Apply(RangeParser destination,
/// RangeOptions, bool)): the cells' values, their formulas, their formats, or a combination.
/// </summary>
[System.Flags]
internal enum RangeOptions
{
    None = 0,
    Values = 1,
    Formulas = 2,
    Formats = 4,
    All = Values | Formulas | Formats,
}
