/// <summary>
/// Vertical placement of a framed paragraph; the numbers are the defaults of its words. None is no
/// placement word at all.
/// </summary>
internal enum Justify
{
	None = -1,
	Top = 0,
	Center = 1,
	Bottom = 2,
	Inline = 3,
	Inside = 4,
}
