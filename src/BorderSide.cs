/// <summary>
/// Which border a BorderFormat2 is. Top to Outer are the defaults of the border destination words;
/// the last four are the further sides TableRow keeps.
/// </summary>
internal enum BorderSide
{
	Top = 0,
	Left = 1,
	Bottom = 2,
	Right = 3,
	Box = 4,
	Between = 5,
	Bar = 6,
	Outer = 7,
	InsideHorizontal = 8,
	InsideVertical = 9,
	DiagonalDown = 10,
	DiagonalUp = 11,
}
