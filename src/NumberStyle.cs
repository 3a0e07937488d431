/// <summary>
/// The label style of a list item (the CSS list-style-type keywords).
/// </summary>
internal enum NumberStyle
{
    Unknown = -1,
    None = 0,
    Disc,
    Circle,
    Square,
    Decimal,
    DecimalLeadingZero,
    LowerRoman,
    UpperRoman,
    LowerAlpha,
    UpperAlpha,
    LowerGreek,
    LowerLatin,
    UpperLatin,
    Armenian,
    Georgian,
    Inherit
}
