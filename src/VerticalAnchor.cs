/// <summary>
/// What a floating shape's vertical position is measured from.
/// </summary>
internal enum VerticalAnchor
{
    Margin = 0,
    Page = 1,
    Paragraph = 2,
    Line = 3,
    TopMargin = 4,
    BottomMargin = 5,
    InsideMargin = 6,
    OutsideMargin = 7,
}
