/// <summary>
/// The sides of a floating object that text flows on (NodeKey.CreateList). Left and Right block
/// the line on that side of the object, from the object to the line's end, so text keeps to the
/// other side.
/// </summary>
internal enum Direction2
{
    Both = 0,
    Left = 1,
    Right = 2,
    Largest = 3,
}
