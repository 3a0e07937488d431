/// <summary>
/// Horizontal alignment of a paragraph; the numbers are the defaults of the alignment words.
/// </summary>
internal enum Direction
{
	Left = 0,
	Right = 1,
	Center = 2,
}
