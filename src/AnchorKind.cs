/// <summary>
/// What a horizontal position is measured from: the left edge (margin) or the containing cell.
/// </summary>
internal enum AnchorKind
{
    Left = 0,
    Container
}
