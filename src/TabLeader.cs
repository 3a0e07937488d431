/// <summary>
/// What follows the label of a list item: a tab, a space or nothing.
/// </summary>
internal enum TabLeader
{
    Tab = 0,
    Space = 1,
    Nothing = 2,
}
