/// <summary>
/// Horizontal placement of a framed paragraph; the numbers are the defaults of its words.
/// None is no placement word at all.
/// </summary>
internal enum Wrap
{
	None = -1,
	Left = 0,
	Center = 1,
	Inside = 3,
	Outside = 4,
}
