/// <summary>
/// What a floating shape's horizontal position is measured from.
/// </summary>
internal enum HorizontalAnchor
{
    Margin = 0,
    Page = 1,
    Column = 2,
    Character = 3,
    LeftMargin = 4,
    RightMargin = 5,
    InsideMargin = 6,
    OutsideMargin = 7,
}
